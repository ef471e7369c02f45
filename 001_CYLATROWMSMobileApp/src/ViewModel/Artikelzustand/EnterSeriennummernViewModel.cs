/*
 * Adapts the shared serial-number entry screen to the article-condition workflow. Each hook the
 * base view model calls either reads from or reports to the IArtikelzustandDomain that the earlier
 * selection steps filled. The serial list, the expected count and the current article all come
 * from the domain's CurrentWarenBuchung and CurrentArtikel, so these must be set before this view
 * model is used.
 */
using System;
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class EnterSeriennummernViewModel : Components.EnterSeriennummernViewModel
    {
        public EnterSeriennummernViewModel(IPageViewModelParams parameters,
            IArtikelzustandDomain artikelzustand,
            IGetSeriennummernByArtikel getSeriennummernByArtikel) : base(parameters, getSeriennummernByArtikel)
        {
            Artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));
            CheckVerfügbareSeriennummern = true;
        }

        public IArtikelzustandDomain Artikelzustand { get; }

        protected override ObservableCollection<EnteredSeriennummer> GetSeriennummern()
        {
            // Returns the domain's own collection, so the base works on the booking's ArtikelInfo
            // list itself; ArtikelInfo must not be null here.
            return Artikelzustand.CurrentWarenBuchung.ArtikelInfo.Seriennummern;
        }

        protected override int GetMengeSeriennummern()
        {
            // A booking without ArtikelInfo expects 0 serial numbers, though CurrentWarenBuchung
            // itself must be set.
            if (Artikelzustand.CurrentWarenBuchung.ArtikelInfo == null)
            {
                return 0;
            }

            // The explicit cast drops any fractional part, so a Menge of 2.7 expects 2 serial
            // numbers.
            return (int)Artikelzustand.CurrentWarenBuchung.ArtikelInfo.Menge;
        }

        protected override Model.Artikel.Artikel GetCurrendArtikel()
        {
            return Artikelzustand.CurrentArtikel;
        }

        protected override void SeriennummernEntered()
        {
            // Hands completion back to the domain, which decides what follows.
            Artikelzustand.SeriennummernEntered();
        }
    }
}

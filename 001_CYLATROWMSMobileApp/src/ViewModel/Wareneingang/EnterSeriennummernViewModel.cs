/*
 * Adapts the shared serial-number entry component to goods receipt. Each override reads the
 * article currently in process from the injected IWareneingang. When no article is in process, the
 * article and the serial-number list come back null and the count comes back 0. Completion is
 * forwarded to Wareneingang.SeriennummernEntered.
 */
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.ObjectModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class EnterSeriennummernViewModel : Components.EnterSeriennummernViewModel
    {
        public EnterSeriennummernViewModel(IPageViewModelParams parameters, IWareneingang wareneingang, IGetSeriennummernByArtikel getSeriennummernByArtikel) : base(parameters, getSeriennummernByArtikel)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
        }

        public IWareneingang Wareneingang { get; }

        protected override ObservableCollection<EnteredSeriennummer> GetSeriennummern()
        {
            return Wareneingang.ArtikelInProcess?.ArtikelInfo.Seriennummern;
        }

        protected override int GetMengeSeriennummern()
        {
            if (Wareneingang.ArtikelInProcess?.ArtikelInfo == null)
                return 0;

            // The explicit int cast drops any fractional part of Menge when it sets how many
            // serial numbers are expected.
            return (int)Wareneingang.ArtikelInProcess.ArtikelInfo.Menge;
        }

        protected override Artikel GetCurrendArtikel()
        {
            return Wareneingang.ArtikelInProcess?.Artikel;
        }

        protected override void SeriennummernEntered()
        {
            Wareneingang.SeriennummernEntered();
        }
    }
}

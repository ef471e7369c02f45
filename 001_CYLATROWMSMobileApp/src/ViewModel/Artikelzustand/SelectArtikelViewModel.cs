/*
 * Lets the user pick an article on the storage place chosen earlier in the article-condition
 * workflow, and stores the choice in the shared IArtikelzustandDomain. Both search requests, by
 * keyword and by list, are filtered by the domain's LagerPlatz key. That key is set in the
 * constructor and again on every Reset, so a changed place choice takes effect. When article entry
 * finishes, a comment may be required by the user's options; once it passes, the comment, the
 * booking and a new article instance are written to the domain.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer>
    {
        /// <summary>
        /// Shared workflow state: it is read for the storage place and written when an article is
        /// chosen.
        /// </summary>
        private readonly IArtikelzustandDomain artikelzustand;

        public SelectArtikelViewModel(IPageViewModelParams parameters,
            IArtikelzustandDomain artikelzustand,
            IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest,
            IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest findArtikelWithZustandAufWarenLagerPlatzServiceRequest) : base(
            parameters,
            findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest,
            findArtikelWithZustandAufWarenLagerPlatzServiceRequest)
        {
            this.artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));
            // Without a selected storage place, both requests filter by id 0.
            findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;
            findArtikelWithZustandAufWarenLagerPlatzServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;

            ArtikelEingabe.IsCommentVisible = true;
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("Artikelzustand_SelectArtikel_Title");
        }

        public override void Reset()
        {
            base.Reset();

            // The pattern match only updates the request when it has the expected interface type,
            // and it refreshes the filter from the domain's current place.
            if (ArtikelEingabe.FindArtikelServiceRequest is IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest)
            {
                findArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;
            }

            if (ArtikelAufPlatzListViewModel.ServiceListRequest is IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest findArtikelWithZustandAufWarenLagerPlatzServiceRequest)
            {
                findArtikelWithZustandAufWarenLagerPlatzServiceRequest.WarenLagerPlatzId = artikelzustand.LagerPlatz?.Key ?? 0;
            }
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> buchungArtikel)
        {
            // A comment is mandatory only when the user options say so; a null anywhere in that
            // chain counts as not required.
            if ((UserStateViewModel?.UserState?.Options?.IstKommentarPflichtArtikelZustandAendern ?? false)
                && string.IsNullOrWhiteSpace(ArtikelEingabe.Comment))
            {
                var text = LocalizationProvider.Localize("Artikelzustand_SelectArtikel_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
                // Returns before the domain is written, so the user stays on the entry with focus
                // in the comment field.
                ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }

            // CurrentArtikel gets a separate instance filled by AssignValuesFrom, not the
            // booking's own Artikel object.
            var artikel = new ArtikelWithZustandAufWarenLagerPlatzItem();
            artikel.AssignValuesFrom(buchungArtikel.Artikel);

            // SelectZustandViewModel and EnterSeriennummernViewModel later read
            // CurrentWarenBuchung and CurrentArtikel from the domain.
            artikelzustand.Comment = ArtikelEingabe.Comment;
            artikelzustand.CurrentWarenBuchung = buchungArtikel;
            artikelzustand.CurrentArtikel = artikel;
        }
    }
}

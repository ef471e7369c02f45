/*
 * Lets the user pick an article on the storage place chosen earlier for a minus booking. The
 * choice and a comment are stored in the injected minus booking. Both article queries are bound to
 * that place's key at construction. The article input shows a comment field and skips the
 * best-before licence check. When input finishes, a mandatory comment is enforced if the user
 * options demand one; otherwise comment and article are written to the minus booking.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        private readonly IMinusbuchung minusbuchung;

        public SelectArtikelViewModel(IPageViewModelParams parameters, IMinusbuchung minusbuchung, IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest) : base(parameters, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            this.minusbuchung = minusbuchung ?? throw new ArgumentNullException(nameof(minusbuchung));
            
            // The place is read once here; with no storage place set, both queries get PlatzId 0.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = minusbuchung?.LagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = minusbuchung?.LagerPlatz?.Key ?? 0;
            
            ArtikelEingabe.IsCommentVisible = true;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            Title = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Title");
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // The comment is only required when the option is exactly true; a missing user state,
            // options object or flag counts as not required. A comment of only whitespace counts
            // as missing.
            if (UserStateViewModel?.UserState?.Options?.IstKommentarPflichtMinusbuchung == true && string.IsNullOrWhiteSpace(ArtikelEingabe.Comment))
            {
                var errorMessage = LocalizationProvider.Localize("Minusbuchung_SelectArtikel_Kommentar_Fehlt");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                // Nothing is stored on this path, so the user must add a comment and finish the
                // input again.
                ArtikelEingabe.SetFocus(nameof(ArtikelEingabe.Comment));
                return;
            }
            
            // The comment and the article reach the minus booking only after the comment check has
            // passed.
            minusbuchung.Comment = ArtikelEingabe.Comment;
            minusbuchung.BuchungArtikel = buchungArtikel;
        }
    }
}

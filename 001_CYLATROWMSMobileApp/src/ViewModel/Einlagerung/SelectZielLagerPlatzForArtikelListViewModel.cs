/*
 * Target-place step when a put-away moves a list of articles. The base class handles the place
 * input, the empty and occupied place lists, the quantity and the articles, and this class
 * connects all of that to the shared IEinlagerung. The comment field reads and writes
 * Einlagerung.Comment, and a successful place lookup stores its result as ZielLagerPlatz. Each
 * time the page appears, the keyword article search is pointed again at the current source place
 * and handed to the article input, so further articles are searched on that place. A lookup that
 * fails with NotFoundException shows a localized error message; any other failure goes to the
 * exception handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectZielLagerPlatzForArtikelListViewModel
        : SelectLagerPlatzForArtikelListViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung>
    {
        /// <summary>
        /// Kept as a field because it is configured in OnAppearing rather than in the constructor.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;

        public SelectZielLagerPlatzForArtikelListViewModel(
            IPageViewModelParams parameters,
            ISelectLagerPlatz selectLagerPlatz,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IEinlagerung einlagerung)
            : base(parameters, selectLagerPlatz, einlagerung)
        {
            this.getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            // The same object is also passed to the base constructor; this property lets the
            // overrides below reach it.
            Einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));

            Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Title");
            Instruction = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Comment");
            MengeTitle = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Menge");
            SubmitButtonText = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze");
        }

        public IEinlagerung Einlagerung { get; set; }

        protected override void SetComment(string value)
        {
            Einlagerung.Comment = value;
        }

        protected override string GetComment()
        {
            // Returns an empty string when there is no Einlagerung or no comment, so the bound
            // text is never null.
            return Einlagerung?.Comment ?? string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Set on each appearance rather than once, so it follows a source place chosen or
            // changed after construction. It falls back to 0 when there is no source place.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = Einlagerung?.QuellLagerPlatz?.Key ?? 0;
            // Replaces whatever search request the article input had before with the one pointed
            // at the source place.
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
        }

        protected override WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> warenBuchungArtikel)
        {
            return CreateViewModel<WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoEinlagerung>>(warenBuchungArtikel);
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            // Called by the base class when the place lookup succeeds; it records the found place
            // as the put-away's target.
            Einlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }


        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // Matches the exact type only. A place that is not found gives the user an error
            // message, while types derived from NotFoundException are passed to the general
            // handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                string MessageNotFound = LocalizationProvider.Localize("Einlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, MessageNotFound);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }
    }
}

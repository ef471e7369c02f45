/*
 * Page for choosing the target storage place of a relocation, built on the generic place-selection
 * page with relocation texts, comment handling and results. The comment typed on the page is
 * stored on the shared Umlagerung object rather than in this view model. On appearing, the article
 * search is pointed at a keyword request given the relocation's source place id. A successful
 * place lookup becomes the relocation's target unless a required comment is missing. A failed
 * lookup shows a dedicated message for not-found.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectZielLagerPlatzForArtikelListViewModel : SelectLagerPlatzForArtikelListViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        /// <summary>
        /// Keyword search request reused on every appearance, with its PlatzId set again each time.
        /// </summary>
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;

        public IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> Umlagerung { get; set; }

        public SelectZielLagerPlatzForArtikelListViewModel(IPageViewModelParams parameters,
            ISelectLagerPlatz selectLagerPlatz,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung)
        : base(parameters, selectLagerPlatz, umlagerung)
        {
            this.getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            Umlagerung = umlagerung ?? throw new ArgumentNullException(nameof(umlagerung));

            Title = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Title");
            Instruction = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Comment");
            MengeTitle = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Menge");
            SubmitButtonText = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title");

            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze");
        }

        /// <summary>
        /// The comment is written to and read from Umlagerung. GetComment gives an empty string
        /// when no relocation or comment is set.
        /// </summary>
        protected override void SetComment(string value)
        {
            Umlagerung.Comment = value;
        }

        protected override string GetComment()
        {
            return Umlagerung?.Comment ?? string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Read anew on every appearance from the relocation's source place. Without a
            // relocation or source place the id is 0.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = Umlagerung?.QuellLagerPlatz?.Key ?? 0;
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
        }

        protected override WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> CreateArtikelViewModel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> warenBuchungArtikel)
        {
            // Uses the relocation variant of the article line, whose quantity text compares the
            // booked amount with the amount still available.
            return CreateViewModel<WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoWithArtikelKey>>(warenBuchungArtikel);
        }

        protected override void LagerPlatz_OnSucceeded()
        {
            // When the user's options require a relocation comment and none is entered, the target
            // stays unset. An error is shown and focus moves to the comment field so the user can
            // fill it and try again.
            if ((UserStateViewModel?.UserState?.Options?.IstKommentarPflichtUmlagerung ?? false)
                && string.IsNullOrWhiteSpace(GetComment()))
            {
                var message = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_Kommentar_Fehlt");

                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
                ArtikelEingabe.SetFocus(nameof(Comment));

                return;
            }

            // Only here, after the comment check, does the looked-up place become the relocation's
            // target.
            Umlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The type test is exact, so only NotFoundException itself gets the place-not-found
            // message. Any other exception, including subclasses, goes to the general handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var message = LocalizationProvider.Localize("Umlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound");

                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }
    }
}

/*
 * Chooses the target storage place for the collected articles of a relocation. It reuses the
 * generic article-list place screen, with SammelUmlagerung.UmlagerungAufZielPlatz as its booking
 * source. The comment and the resolved target place are read from and written to the shared
 * SammelUmlagerung. On each appearing, the article search is bound to the source place of
 * UmlagerungAufZielPlatz, and article rows use the relocation-specific row view model. A lookup
 * that finds no place shows a localized error; other exceptions go to the central handler.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectZielLagerPlatzForArtikelListViewModel : SelectLagerPlatzForArtikelListViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        private readonly IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;

        /// <summary>
        /// The base call runs before the null checks below, which is why sammelUmlagerung is read
        /// with ?. there.
        /// </summary>
        public SelectZielLagerPlatzForArtikelListViewModel(IPageViewModelParams parameters,
                                                           ISelectLagerPlatz selectLagerPlatz,
                                                           IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                                                           ISammelUmlagerung sammelUmlagerung) : base(
                                                                                                      parameters,
                                                                                                      selectLagerPlatz,
                                                                                                      sammelUmlagerung?.UmlagerungAufZielPlatz)
        {
            this.getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest));
            SammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Title");
            Instruction = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Comment");
            MengeTitle = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Menge");
            SubmitButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_Submit_Button_Title");
            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_BelegtePlaetze");
        }

        public ISammelUmlagerung SammelUmlagerung { get; set; }

        /// <summary>
        /// The comment is kept on SammelUmlagerung rather than in this view model.
        /// </summary>
        protected override void SetComment(string value)
        {
            SammelUmlagerung.Comment = value;
        }

        /// <summary>
        /// Returns an empty string when either SammelUmlagerung or its Comment is null.
        /// </summary>
        protected override string GetComment()
        {
            return SammelUmlagerung?.Comment ?? string.Empty;
        }

        /// <summary>
        /// This runs after base.OnAppearing, so the keyword search set here replaces whatever
        /// lookup ArtikelEingabe held. A missing link anywhere in the chain gives PlatzId 0.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = SammelUmlagerung?.UmlagerungAufZielPlatz?.QuellLagerPlatz?.Key ?? 0;
            ArtikelEingabe.FindArtikelServiceRequest = getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest;
        }

        /// <summary>
        /// Rows are built with the Umlagerung variant of WarenBuchungArtikelViewModel, which takes
        /// only the info type argument.
        /// </summary>
        protected override Generic.WarenBuchungArtikelViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> CreateArtikelViewModel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> warenBuchungArtikel)
        {
            return CreateViewModel<Umlagerung.WarenBuchungArtikelViewModel<WarenBuchungArtikelInfoWithArtikelKey>>(warenBuchungArtikel);
        }

        /// <summary>
        /// The resolved place becomes the target place of the relocation.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            SammelUmlagerung.ZielLagerPlatz = LagerPlatzServiceRequest.Result;
        }

        /// <summary>
        /// Only an exact NotFoundException gets the localized error message; every other exception
        /// goes to the central handler.
        /// </summary>
        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException))
            {
                string text = LocalizationProvider.Localize("SammelUmlagerung_SelectZielLagerPlatzForArtikelList_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}

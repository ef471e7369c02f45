/*
 * Lets the user pick the first article from what already lies on the transfer place of the shared
 * ISammelUmlagerung, or send the whole place on to a target place. Unlike the source-place step,
 * both list requests read the transfer place, and the complete-place command is gated by the
 * SammelUmlagerungKomplettenWagen right. When the list load fails with a NotFoundException, the
 * shared object is told that the transfer place is empty instead of an error being shown. Choosing
 * an article or the whole place only forwards to the shared object.
 */
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectArtikelForZielPlatzViewModel
        : SelectArtikelFromLagerPlatzViewModel<
            ArtikelAufPlatzMitMhdChargen,
            WarenBuchungArtikelInfoWithArtikelKey>
    {
        #region constructors

        public SelectArtikelForZielPlatzViewModel(
            IPageViewModelParams parameters,
            ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest
        ) : base(
            parameters,
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            getAllArtikelAufWarenLagerPlatzServiceRequest
        )
        {
            // Throws for a null argument before the requests are configured.
            this.sammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            // Both requests use the transfer place key, falling back to 0 when the shared object
            // has no transfer place.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = sammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = sammelUmlagerung?.UmlagerungsPlatz?.Key ?? 0;

            // The Mhd licence check of the article input is switched off here as well.
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_Title");
            // Only the transfer place name is passed, as the single format argument.
            Instruction = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectArtikelForZielPlatz_Instruction",
                sammelUmlagerung.UmlagerungsPlatz?.Name
            );
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectArtikelForZielPlatz_ArtikelAufPlatz_Title",
                sammelUmlagerung.UmlagerungsPlatz?.Name
            );
            KompletterPlatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForZielPlatz_KompletterPlatz_Button_Text");
        }

        #endregion

        #region public properties

        public string Instruction { get; set; }

        #endregion

        #region protected methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Re-evaluated on each appearance, so the button follows the user's current rights.
            KompletterPlatzCommand.Enabled = UserStateViewModel.UserState.HasRight(
                CYLATRO.WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenWagen
            );
        }

        /// <summary>
        /// Called when the article list request throws; it splits the empty-place case from real
        /// errors.
        /// </summary>
        protected override void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            // The exact type is compared, so a subclass of NotFoundException goes to the base
            // handler instead.
            if (exception.GetType() == typeof(NotFoundException))
            {
                // An empty transfer place is reported to the shared object rather than shown as an
                // error.
                sammelUmlagerung.ArtikelAufUmlagerungsPlatzEmpty();
            }
            else
            {
                base.ArtikelAufPlatzListViewModel_OnThrewException(exception);
            }
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // The chosen article is handed over as the first article for the target place.
            sammelUmlagerung.SetFirstArtikelForZielplatz(buchungArtikel);
        }

        protected override void KompletterPlatz()
        {
            // Sends the whole transfer place on to the target place in one call.
            sammelUmlagerung.KomplettenPlatzAufZielPlatzUmlagern();
        }

        #endregion

        #region fields

        /// <summary>
        /// Shared flow state; its UmlagerungsPlatz decides which place the lists load.
        /// </summary>
        private readonly ISammelUmlagerung sammelUmlagerung;

        #endregion
    }
}

/*
 * Lets the user pick an article lying on the source place of the shared ISammelUmlagerung and
 * hands it, or the whole place, to that object for moving onto its transfer place. The constructor
 * points both article list requests at the source place and fills the localized texts. Each time
 * the page appears, the complete-place command is enabled or disabled from the user's rights. The
 * final steps go through the overridden base hooks, which only forward to the shared object.
 */
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public class SelectArtikelForUmlagerungsPlatzViewModel
        : SelectArtikelFromLagerPlatzViewModel<
            ArtikelAufPlatzMitMhdChargen,
            WarenBuchungArtikelInfoWithArtikelKey>
    {
        #region constructors

        public SelectArtikelForUmlagerungsPlatzViewModel(
            Base.IPageViewModelParams parameters,
            ISammelUmlagerung sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest
        ) : base(
            parameters,
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            getAllArtikelAufWarenLagerPlatzServiceRequest
        )
        {
            // A null sammelUmlagerung fails here, before any request or text is set up.
            this.sammelUmlagerung = sammelUmlagerung ?? throw new ArgumentNullException(nameof(sammelUmlagerung));

            // Both requests get the same place key, so the keyword search and the full listing
            // read the same place; with no source place the key falls back to 0.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = sammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = sammelUmlagerung?.QuellLagerPlatz?.Key ?? 0;

            // The shared article input is told to skip its Mhd licence check in this flow.
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_Title");
            // The source place name fills the first placeholder and the transfer place name the
            // second; a missing place passes null for its name.
            Instruction = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_Instruction",
                sammelUmlagerung.QuellLagerPlatz?.Name,
                sammelUmlagerung.UmlagerungsPlatz?.Name
            );
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize(
                "SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_ArtikelAufPlatz_Title",
                sammelUmlagerung.QuellLagerPlatz?.Name
            );
            KompletterPlatzButtonText = LocalizationProvider.Localize("SammelUmlagerung_SelectArtikelForUmlagerungsPlatz_KompletterPlatz_Button_Text");
        }

        #endregion

        #region public properties

        public string Instruction { get; set; }

        #endregion

        #region protected methods

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // The right is read on every appearance rather than once in the constructor, so a
            // change in the user's rights takes effect the next time the page shows.
            KompletterPlatzCommand.Enabled = UserStateViewModel.UserState.HasRight(
                CYLATRO.WMS.MobileApp.Model.Berechtigung.MobileRechtKey.SammelUmlagerungKomplettenPlatz
            );
        }

        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // The finished booking article is passed on unchanged; what is booked and where the
            // flow goes next is decided by the shared object.
            sammelUmlagerung.ArtikelAufUmlagerungsplatzUmlagern(buchungArtikel);
        }

        protected override void KompletterPlatz()
        {
            // Moves everything on the source place in one call, instead of a single article.
            sammelUmlagerung.KomplettenPlatzAufUmlagerungsplatzUmlagern();
        }

        #endregion

        #region fields

        /// <summary>
        /// The same object the constructor checked and read its places from; it holds the state
        /// shared across the steps of this flow.
        /// </summary>
        private readonly ISammelUmlagerung sammelUmlagerung;

        #endregion
    }
}

/*
 * Backs the relocation step in which the user picks an article from the source storage place. The
 * constructor points both article-list requests at the source place's key, turns off the MHD
 * licence check of the inherited article entry, and sets the page titles. When article entry
 * finishes, the base class calls the override, which passes the chosen booking article to the
 * shared relocation object as its first article. The source place must be set on that object
 * before this view model is built, because its key is read only once, in the constructor.
 */
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectArtikelViewModel : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey>
    {
        /// <summary>
        /// Relocation state shared between the steps: QuellLagerPlatz is read here and the first
        /// article is written here.
        /// </summary>
        private readonly IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung;

        public SelectArtikelViewModel(IPageViewModelParams parameters, IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung, 
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, 
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)

            : base(parameters, 
                    getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                    getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            this.umlagerung = umlagerung ?? throw new System.ArgumentNullException(nameof(umlagerung));

            // The key is copied once, so a later change of QuellLagerPlatz does not reach these
            // requests; with no source place set, both requests get 0.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = umlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = umlagerung?.QuellLagerPlatz?.Key ?? 0;
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("Umlagerung_SelectArtikel_Title");
            // The source place's name is passed as the argument of the localized list title.
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("Umlagerung_SelectArtikel_ArtikelAufPlatz_Title", umlagerung.QuellLagerPlatz?.Name);
        }

        /// <summary>
        /// Called by the base class when article entry completes; it only hands the result on to
        /// the relocation object.
        /// </summary>
        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            this.umlagerung.SetFirstArtikel(buchungArtikel);
        }
    }
}

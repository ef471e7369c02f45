/*
 * First article step of a put-away. It lists the articles on the source place held by the shared
 * IEinlagerung object and passes the user's choice back to it. In the constructor, both the
 * keyword and the full-list request are pointed at the source place's key. Whether the whole-place
 * command is enabled is checked against the user's rights each time the page appears. A
 * NotFoundException from the article list tells the put-away that the source place is empty. An
 * entered article goes to SetFirstArtikel, and the whole-place command calls KompletterPlatz.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Einlagerung
{
    public class SelectArtikelViewModel
        : SelectArtikelFromLagerPlatzViewModel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung>
    {
        private readonly IEinlagerung einlagerung;

        public SelectArtikelViewModel(
            IPageViewModelParams parameters,
            IEinlagerung einlagerung,
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest)
            : base(parameters, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest,
                getAllArtikelAufWarenLagerPlatzServiceRequest)
        {
            this.einlagerung = einlagerung ?? throw new ArgumentNullException(nameof(einlagerung));
            // The place id is set only here, from the source place as it stands at construction.
            // It falls back to 0 when no source place is set.
            getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest.PlatzId = einlagerung?.QuellLagerPlatz?.Key ?? 0;
            getAllArtikelAufWarenLagerPlatzServiceRequest.PlatzId = einlagerung?.QuellLagerPlatz?.Key ?? 0;
            ArtikelEingabe.DoCheckForMhdLizenz = false;

            Title = LocalizationProvider.Localize("Einlagerung_SelectArtikel_Title");
            // The list title includes the source place's name, which is null when there is no
            // source place.
            ArtikelAufPlatzListViewModel.Title = LocalizationProvider.Localize("Einlagerung_SelectArtikel_ArtikelAufPlatz_Title",
                einlagerung.QuellLagerPlatz?.Name);
            KompletterPlatzButtonText = LocalizationProvider.Localize("Einlagerung_SelectArtikel_KompletterPlatz_Button_Text");
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Checked again on every appearance, so a change in the user's rights takes effect the
            // next time the page is shown.
            KompletterPlatzCommand.Enabled =
                UserStateViewModel.UserState.HasRight(MobileRechtKey.EinlagerungKomplettenPlatz);
        }

        protected override void ArtikelAufPlatzListViewModel_OnThrewException(Exception exception)
        {
            // Only the exact NotFoundException type counts as an empty source place; every other
            // exception goes to the base handling.
            if (exception.GetType() == typeof(NotFoundException))
            {
                einlagerung.ArtikelAufQuellPlatzEmpty();
            }
            else
            {
                base.ArtikelAufPlatzListViewModel_OnThrewException(exception);
            }
        }

        protected override void ArtikelEingabe_OnFinished(
            WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            einlagerung.SetFirstArtikel(buchungArtikel);
        }

        protected override void KompletterPlatz()
        {
            einlagerung.KompletterPlatz();
        }
    }
}

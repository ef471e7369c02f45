/*
 * Article selection step of goods receipt. It works in either order mode or supplier mode, read
 * from the injected IWareneingang. Each appearance points the article entry and the four sub-lists
 * at the current order or supplier key, subscribes to list errors and selection changes, and then
 * reloads. Each disappearance removes those subscriptions. Picking an open position presets the
 * entry quantity to the open amount. A NotFoundException from the open-position lists shows an
 * alert whose positive action ends the order or supplier. A finished entry is passed to
 * SetFirstArtikel.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class SelectArtikelViewModel : SelectArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
    {
        private readonly IWareneingang wareneingang;
        /// <summary>
        /// The mode is checked against null before the ArgumentNullException line runs, so a null
        /// wareneingang does not fail inside the base call. Only order mode passes
        /// WorkflowObjectId.Bestellung. Every other mode passes -1 cast to WorkflowObjectId. This
        /// value is fixed at construction, while OnAppearing re-reads the mode each time.
        /// </summary>
        public SelectArtikelViewModel(IPageViewModelParams parameters, ISelectArtikel selectArtikel, IWareneingang wareneingang, IGetWorkflowsServiceRequest getWorkflowsServiceRequest) : base(parameters, getWorkflowsServiceRequest, wareneingang != null && wareneingang.Mode == BestellungOrLieferantDomainMode.Bestellung ? WorkflowObjectId.Bestellung : (WorkflowObjectId) (-1))
        {
            this.wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            SelectArtikel = selectArtikel ?? throw new ArgumentNullException(nameof(selectArtikel));

            // Four sub view models wrap the lists held by SelectArtikel. Two show stored articles
            // and two show open positions, one of each per mode, and each gets a localized title.
            EingelagerteArtikelDerBestellungViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest>>(SelectArtikel.EingelagerteArtikelDerBestellung);
            EingelagerteArtikelDerBestellungViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_EingelagerteArtikelDerBestellung_Title");

            EingelagerteArtikelDesLieferantenViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest>>(SelectArtikel.EingelagerteArtikelDesLieferanten);
            EingelagerteArtikelDesLieferantenViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_EingelagerteArtikelDesLieferanten_Title");

            OffenePositionenDerBestellungViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelFromBestellung, OffenePositionViewModel>>(SelectArtikel.OffenePositionenDerBestellung);
            OffenePositionenDerBestellungViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_OffenePositionenDerBestellung_Title");

            OffenePositionenDesLieferantenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelFromBestellung, OffenePositionViewModel>>(SelectArtikel.OffenePositionenDesLieferanten);
            OffenePositionenDesLieferantenViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_OffenePositionenDesLieferanten_Title");

            // The initial contents match order mode. OnAppearing replaces them with the pair for
            // the current mode on every appearance.
            this.AdditionalInfoViews = new ObservableRangeCollection<BaseViewModel>
            {
                this.EingelagerteArtikelDerBestellungViewModel,
                this.OffenePositionenDerBestellungViewModel
            };

            Title = LocalizationProvider.Localize("Wareneingang_SelectArtikel_Title");
            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public ServiceListRequestListViewModel<ArtikelFromBestellung, OffenePositionViewModel> OffenePositionenDesLieferantenViewModel { get; set; }
        public ServiceListRequestListViewModel<ArtikelFromBestellung, OffenePositionViewModel> OffenePositionenDerBestellungViewModel { get; set; }

        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest> EingelagerteArtikelDesLieferantenViewModel { get; set; }
        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelServiceRequest> EingelagerteArtikelDerBestellungViewModel { get; set; }

        public ISelectArtikel SelectArtikel { get; }

        public ObservableRangeCollection<BaseViewModel> AdditionalInfoViews { get; }

        /// <summary>
        /// The keys are assigned before Refresh, so each reload queries the current order or
        /// supplier. The handlers are attached before the reloads, so errors and selection changes
        /// raised during loading reach them.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // ArtikelEingabe searches and loads through SelectArtikel, and its keyword search uses
            // the open-position request that matches the mode.
            ArtikelEingabe.LoadedArtikelContainer = this.SelectArtikel;

            if (wareneingang.Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                this.AdditionalInfoViews.ReplaceRange(new List<BaseViewModel> { this.EingelagerteArtikelDerBestellungViewModel, this.OffenePositionenDerBestellungViewModel });
                ArtikelEingabe.FindArtikelServiceRequest = SelectArtikel.OffenePositionenDerBestellungMitKeyword;
                // The plain request and the keyword request both get the same key, so list and
                // search cover the same order.
                SelectArtikel.OffenePositionenDerBestellung.BestellungId = wareneingang.Bestellung.Key;
                SelectArtikel.OffenePositionenDerBestellungMitKeyword.BestellungId = wareneingang.Bestellung.Key;
            }
            else
            {
                this.AdditionalInfoViews.ReplaceRange(new List<BaseViewModel> { this.EingelagerteArtikelDesLieferantenViewModel, this.OffenePositionenDesLieferantenViewModel });
                ArtikelEingabe.FindArtikelServiceRequest = SelectArtikel.OffenePositionenDesLieferantenMitKeyword;
                SelectArtikel.OffenePositionenDesLieferanten.LieferantId = wareneingang.Lieferant.Key;
                SelectArtikel.OffenePositionenDesLieferantenMitKeyword.LieferantId = wareneingang.Lieferant.Key;
            }

            // These six subscriptions are added on each appearance and removed in OnDisappearing.
            // The pairing stops handlers from stacking up on repeated visits. The lists of both
            // modes are subscribed whatever the mode.
            SelectArtikel.OffenePositionenDerBestellung.OnThrewException += HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDesLieferanten.OnThrewException += HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDerBestellung.PropertyChanged += SelectedOffenePositionChanged;
            SelectArtikel.OffenePositionenDesLieferanten.PropertyChanged += SelectedOffenePositionChanged;
            SelectArtikel.EingelagerteArtikelDerBestellung.OnThrewException += HandleEingelagerteArtikelException;
            SelectArtikel.EingelagerteArtikelDesLieferanten.OnThrewException += HandleEingelagerteArtikelException;

            // The keyword left from an earlier visit is cleared before the open-position reload.
            if (wareneingang.Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                SelectArtikel.OffenePositionenDerBestellung.SearchKeyword = null;
                SelectArtikel.OffenePositionenDerBestellung.Refresh();
                SelectArtikel.EingelagerteArtikelDerBestellung.BestellungId = wareneingang.Bestellung.Key;
                SelectArtikel.EingelagerteArtikelDerBestellung.Refresh();
            }
            else
            {
                SelectArtikel.OffenePositionenDesLieferanten.SearchKeyword = null;
                SelectArtikel.OffenePositionenDesLieferanten.Refresh();
                SelectArtikel.EingelagerteArtikelDesLieferanten.LieferantId = wareneingang.Lieferant.Key;
                SelectArtikel.EingelagerteArtikelDesLieferanten.Refresh();
            }
        }

        /// <summary>
        /// Removes exactly the six handlers that OnAppearing added.
        /// </summary>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            SelectArtikel.OffenePositionenDerBestellung.OnThrewException -= HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDesLieferanten.OnThrewException -= HandleOffenePositionenException;
            SelectArtikel.OffenePositionenDerBestellung.PropertyChanged -= SelectedOffenePositionChanged;
            SelectArtikel.OffenePositionenDesLieferanten.PropertyChanged -= SelectedOffenePositionChanged;

            SelectArtikel.EingelagerteArtikelDerBestellung.OnThrewException -= HandleEingelagerteArtikelException;
            SelectArtikel.EingelagerteArtikelDesLieferanten.OnThrewException -= HandleEingelagerteArtikelException;
        }

        /// <summary>
        /// Returns wareneingang.Bestellung whatever workflowObjectId is passed, in supplier mode as
        /// well.
        /// </summary>
        protected override Model.KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) => wareneingang.Bestellung;

        /// <summary>
        /// Hands the booking article from the entry component to wareneingang.SetFirstArtikel.
        /// </summary>
        protected override void ArtikelEingabe_OnFinished(WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            wareneingang.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// Reacts only to SelectedItem changes that leave a non-null item. A position with Menge 10
        /// and MengeGeliefert 4 passes 6 to AdjustMengeAccordingToMode. The early return skips the
        /// supplier check after an order match.
        /// </summary>
        private void SelectedOffenePositionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender == SelectArtikel.OffenePositionenDerBestellung && e.PropertyName.Equals(nameof(SelectArtikel.OffenePositionenDerBestellung.SelectedItem))
                && SelectArtikel.OffenePositionenDerBestellung.SelectedItem != null)
            {
                var offenePosition = SelectArtikel.OffenePositionenDerBestellung.SelectedItem;
                ArtikelEingabe.AdjustMengeAccordingToMode(offenePosition.Menge - offenePosition.MengeGeliefert);
                return;
            }

            // Same preset for the supplier list. The sender comparison keeps changes from other
            // properties or lists from adjusting the quantity.
            if (sender == SelectArtikel.OffenePositionenDesLieferanten && e.PropertyName.Equals(nameof(SelectArtikel.OffenePositionenDesLieferanten.SelectedItem))
                && SelectArtikel.OffenePositionenDesLieferanten.SelectedItem != null)
            {
                var offenePosition = SelectArtikel.OffenePositionenDesLieferanten.SelectedItem;
                ArtikelEingabe.AdjustMengeAccordingToMode(offenePosition.Menge - offenePosition.MengeGeliefert);
            }
        }

        /// <summary>
        /// An exact NotFoundException from the stored-article lists is ignored. The GetType
        /// comparison means subclasses still go to the exception handler.
        /// </summary>
        private void HandleEingelagerteArtikelException(Exception e)
        {
            if(e.GetType() != typeof(Data.Exceptions.NotFoundException))
                ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// For open positions, an exact NotFoundException opens the alert below. Any other
        /// exception goes to the exception handler.
        /// </summary>
        private void HandleOffenePositionenException(Exception e)
        {
            if (e.GetType() == typeof(Data.Exceptions.NotFoundException))
                ShowAbgeschlossenAlert();
            else
                ExceptionHandler.HandleException(e);
        }

        /// <summary>
        /// The positive button calls wareneingang.BestellungOrLieferantAbgeschlossen. No action is
        /// passed for the negative button.
        /// </summary>
        private void ShowAbgeschlossenAlert()
        {
            AlertService.DisplayAlert(LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Title"),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Message"),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Positive_Button"),
                () => wareneingang.BestellungOrLieferantAbgeschlossen(),
                LocalizationProvider.Localize("Wareneingang_SelectArtikel_Abgeschlossen_Alert_Negative_Button"));
        }
    }
}

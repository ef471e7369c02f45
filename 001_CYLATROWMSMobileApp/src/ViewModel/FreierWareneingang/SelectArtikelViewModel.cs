/*
 * Drives the article selection step of a free goods receipt. The receipt's supplier limits article
 * lookups, and a list of articles already stored is loaded on appearance, its title depending on
 * whether a supplier is set. A finished article entry is handed to the receipt as its first
 * article. The complete button becomes visible once that list loads with at least one item;
 * pressing it either asks whether to close the order fully or partially or, when there is no
 * order, returns to supplier selection.
 */
using CYLATRO.Data.Contracts.TransferObjects.Workflow;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectArtikelViewModel : SelectArtikelViewModel<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        private readonly IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest;
        private bool isCompleteButtonVisible;
        private string completeButtonText;

        public SelectArtikelViewModel(IPageViewModelParams parameters,
                                      IFreierWareneingang wareneingang,
                                      IGetWorkflowsServiceRequest getWorkflowsServiceRequest,
                                      IFindLieferantenArtikelServiceRequest findLieferantenArtikelServiceRequest) : base(
            parameters, getWorkflowsServiceRequest, WorkflowObjectId.Lieferantenbestellung)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            this.findLieferantenArtikelServiceRequest = findLieferantenArtikelServiceRequest ?? throw new ArgumentNullException(nameof(findLieferantenArtikelServiceRequest));
            // The article input searches through the supplier-specific request, whose supplier key
            // is set in OnAppearing.
            ArtikelEingabe.FindArtikelServiceRequest = this.findLieferantenArtikelServiceRequest;

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_Title");

            EingelagerteArtikelViewModel = CreateSubViewModel<ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelDerBestellungServiceRequest>>(null);

            // No can-execute predicate is given; whether the button shows is governed by
            // IsCompleteButtonVisible instead.
            CompleteCommand = CreateCommand(Complete, nameof(CompleteCommand));
        }

        public IFreierWareneingang Wareneingang { get; }

        public ArtikelPreviewMitEinlagerungenListViewModel<IEingelagerteArtikelDerBestellungServiceRequest> EingelagerteArtikelViewModel { get; set; }

        public string CompleteButtonText
        {
            get => completeButtonText;
            private set => Set(ref completeButtonText, value);
        }

        public RelayCommand CompleteCommand { get; }

        public bool IsCompleteButtonVisible
        {
            get => isCompleteButtonVisible;
            set => Set(ref isCompleteButtonVisible, value);
        }

        public override void Reset()
        {
            base.Reset();
            // Clears the article input in addition to the base state.
            ArtikelEingabe.Reset();
        }

        public override bool IsOpenWorkflowsVisibleCommand()
        {
            // Open workflows are offered only when an order key above 0 exists; otherwise the base
            // check is not even evaluated.
            return Wareneingang.LieferantBestellungKey > 0 && base.IsOpenWorkflowsVisibleCommand();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Set on every appearance before any search, so lookups follow the current supplier;
            // Lieferant must be assigned, since its Key is read without a null check.
            findLieferantenArtikelServiceRequest.LieferantKey = Wareneingang.Lieferant.Key;
            // The button label embeds the order number.
            CompleteButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteButton",
                                                               Wareneingang.LieferantBestellungNr);
            EingelagerteArtikelViewModel.Title = LocalizationProvider.Localize(
                Wareneingang.Lieferant.Key > 0
                    ? "FreierWareneingang_SelectArtikel_EingelagerteArtikelDesLieferanten_Title"
                    : "FreierWareneingang_SelectArtikel_HeuteEingelagerteArtikel_Title");

            // The stored-articles list is loaded only with no supplier (key 0) or with an order; a
            // supplier without an order leaves both the list and the button visibility unchanged.
            if (Wareneingang.Lieferant.Key == 0 ||
                Wareneingang.LieferantBestellungKey > 0)
            {
                // Subscribed before Refresh so the handler sees this load's result; OnDisappearing
                // removes it, pairing each appearance with one attached handler.
                EingelagerteArtikelViewModel.ServiceListRequest.OnSucceeded += ServiceListRequest_OnSucceeded;
                // In the no-supplier case an order key of 0 is passed through as is.
                EingelagerteArtikelViewModel.ServiceListRequest.BestellungId = Wareneingang.LieferantBestellungKey;

                EingelagerteArtikelViewModel.Refresh();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Runs even when OnAppearing did not subscribe; removing a handler that is not
            // attached has no effect on a C# event.
            EingelagerteArtikelViewModel.ServiceListRequest.OnSucceeded -= ServiceListRequest_OnSucceeded;
        }

        protected override void ArtikelEingabe_OnFinished(
            WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoEinlagerung> buchungArtikel)
        {
            Wareneingang.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// Every workflow object id maps to the current order key.
        /// </summary>
        protected override Model.KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId) =>
            new Model.KeyObject(Wareneingang.LieferantBestellungKey);

        private void Complete()
        {
            // With an order, the alert offers full completion or completion while staying partial;
            // without one, the optional callback returns to supplier selection and nothing happens
            // when it is unset.
            if (Wareneingang.LieferantBestellungKey > 0)
                AlertService.DisplayAlert(
                    LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Title",
                                                  Wareneingang.LieferantBestellungNr),
                    LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Message",
                                                  Wareneingang.LieferantBestellungNr),
                    LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Complete"),
                    Wareneingang.Complete,
                    LocalizationProvider.Localize("FreierWareneingang_SelectArtikel_CompleteAlert_Partially"),
                    Wareneingang.CompleteAndStayPartially);
            else
                Wareneingang.NavigateBackToSelectLieferant?.Invoke();
        }

        private void ServiceListRequest_OnSucceeded()
        {
            // Visible only when the loaded list holds at least one item.
            IsCompleteButtonVisible = EingelagerteArtikelViewModel.Items.Count > 0;
        }
    }
}

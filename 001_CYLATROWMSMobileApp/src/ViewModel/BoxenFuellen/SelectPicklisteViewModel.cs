/*
 * Selects the Pickliste for box filling by reusing the general Kommissionierung selection page
 * with box filling requests. On appearing it clears the shared BoxenFuellenDaten. Submitting an id
 * or number runs the start request, and its successful result is stored as BoxenFuellenDaten. That
 * is the property whose replacement FillBoxesViewModel listens for. Exceptions are passed to
 * ExceptionHandler.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class SelectPicklisteViewModel : ViewModel.Kommissionierung.SelectPicklisteViewModel
    {
        public SelectPicklisteViewModel(
            IPageViewModelParams parameters,
            IBoxenFuellen boxenFuellen,
            IStartBoxenFuellenServiceRequest startBoxenFuellenServiceRequest,
            IGetPicklistenStatusBoxenFertigServiceRequest getPicklistenStatusBoxenFertigServiceRequest) : base(parameters, startBoxenFuellenServiceRequest, getPicklistenStatusBoxenFertigServiceRequest)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            // Kept with its box filling type so that Result can be assigned to BoxenFuellenDaten
            // directly.
            StartPicklisteServiceRequest = startBoxenFuellenServiceRequest ?? throw new ArgumentNullException(nameof(startBoxenFuellenServiceRequest));

            Title = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Title");
            Instruction = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Instruction");
            IdOrNumberTitle = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_IdOrNumber");
            SubmitButtonText = LocalizationProvider.Localize("BoxenFuellen_SelectPickliste_Submit_Button_Title");
        }

        public IBoxenFuellen BoxenFuellen { get; }
        public IStartBoxenFuellenServiceRequest StartPicklisteServiceRequest { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Clearing here drops data from a previously loaded list before a new one is chosen.
            BoxenFuellen.BoxenFuellenDaten = null;
        }

        protected override void StartPickliste_OnSucceeded()
        {
            BoxenFuellen.BoxenFuellenDaten = StartPicklisteServiceRequest.Result;
        }

        protected override void StartPickliste_OnThrewException(Exception exception)
        {
            ExceptionHandler.HandleException(exception);
        }

        /// <summary>
        /// The typed id or number becomes the request's PicklisteOrBestellNr, and Refresh then runs
        /// the request with it.
        /// </summary>
        protected override void SubmitIdOrNumber()
        {
            StartPicklisteServiceRequest.PicklisteOrBestellNr = IdOrNumber;
            StartPicklisteServiceRequest.Refresh();
        }
    }
}

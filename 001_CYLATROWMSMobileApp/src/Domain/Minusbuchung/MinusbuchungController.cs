/*
 * Drives the negative booking flow on one Minusbuchung domain model. Start shows the storage place
 * selection as the new root, the domain's place selection pushes the article selection page, and
 * assigning an article there starts the booking request. The controller follows that request's
 * events to show progress and report errors, and on success it announces the result as text and
 * speech, clears the domain state and unwinds to the place page for the next booking.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Minusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public class MinusbuchungController : ProcessController
    {
        private const string ProgressDialogId = "MinusbuchungController";
        /// <summary>
        /// Turns the place name into a form used in the spoken success message.
        /// </summary>
        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// Id of the root place page, the target of GoBackTo after each successful booking.
        /// </summary>
        private Guid selectLagerPageId;
        /// <summary>
        /// Kept so it can be reset after a booking; it is set in NavigateToSelectLagerPlatz, which
        /// Start calls.
        /// </summary>
        private SelectLagerPlatzViewModel selectLagerPlatzViewModel;

        public MinusbuchungController
        (
            IDomainModelFactory domainModelFactory,
            IViewModelFactory viewModelFactory,
            INavigationService navigationService,
            IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            ITextToSpeechFormatter textToSpeechFormatter,
            IPopupService popupNavigationService
        ) : base(domainModelFactory,
                 viewModelFactory,
                 navigationService,
                 exceptionHandler,
                 localizationProvider,
                 textBroadcastService,
                 authorizationDomain,
                 alertService,
                 progressService,
                 popupNavigationService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        public Minusbuchung CurrentMinusbuchung { get; private set; }

        public override void Start()
        {
            base.Start();
            NavigateToSelectLagerPlatz();
        }

        #region [ Base ProcessController ]

        protected override void CreateDomainModel()
        {
            CurrentMinusbuchung = DomainModelFactory.CreateDomainModel<Minusbuchung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentMinusbuchung = null;
        }

        /// <summary>
        /// All handlers assume CurrentMinusbuchung is set; UnRegisterEvents must run before
        /// DestroyDomainModel nulls it, or it throws.
        /// </summary>
        protected override void RegisterEvents()
        {
            CurrentMinusbuchung.OnLagerPlatzSelected += CurrentMinusbuchung_OnLagerPlatzSelected;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded += MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException += MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged += MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentMinusbuchung.OnLagerPlatzSelected -= CurrentMinusbuchung_OnLagerPlatzSelected;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnSucceeded -= MinusbuchungServiceRequest_OnSucceeded;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnThrewException -= MinusbuchungServiceRequest_OnThrewException;
            CurrentMinusbuchung.MinusbuchungServiceRequest.OnIsRefreshingChanged -= MinusbuchungServiceRequest_OnIsRefreshingChanged;
        }

        #endregion

        #region [ CurrentMinusbuchung ]

        private void CurrentMinusbuchung_OnLagerPlatzSelected()
        {
            NavigateToSelectArtikel();
        }

        #endregion

        #region [ Navigation ]

        private void NavigateToSelectArtikel()
        {
            // A new article view model is created each time a place is selected; it is not stored,
            // so nothing here resets it later.
            NavigateTo("Minusbuchung.SelectArtikel", ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(CurrentMinusbuchung));
        }

        private void NavigateToSelectLagerPlatz()
        {
            selectLagerPlatzViewModel = ViewModelFactory.CreateViewModel<SelectLagerPlatzViewModel>(CurrentMinusbuchung);
            selectLagerPlatzViewModel.Reset();
            // Passing true replaces the navigation root, so the place page is the bottom of the
            // stack and the target of every later GoBackTo.
            selectLagerPageId = NavigateTo("Minusbuchung.SelectLagerPlatz", selectLagerPlatzViewModel, true);
        }

        #endregion

        #region [ MinusbuchungServiceRequest ]

        private void MinusbuchungServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        /// <summary>
        /// Errors go to the shared handler without reset or navigation, so the domain keeps its
        /// place, comment and booking.
        /// </summary>
        private void MinusbuchungServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        /// <summary>
        /// Order matters: BroadcastMinusbuchungSuccess reads the result from the request before
        /// ResetAfterBuchung resets that request; then the place page is reset and the stack is
        /// unwound to it.
        /// </summary>
        private void MinusbuchungServiceRequest_OnSucceeded()
        {
            BroadcastMinusbuchungSuccess();
            CurrentMinusbuchung.ResetAfterBuchung();
            selectLagerPlatzViewModel.Reset();
            NavigationService.GoBackTo(selectLagerPageId);
        }

        private void BroadcastMinusbuchungSuccess()
        {
            // A missing result only skips the announcement; the reset and navigation in the
            // success handler still run.
            var buchResult = CurrentMinusbuchung?.MinusbuchungServiceRequest?.Result;
            if (buchResult == null)
            {
                return;
            }

            // The screen text shows the raw place name, while the speech text uses the formatter's
            // version of it with the same quantity and article number.
            var resultMessage = LocalizationProvider.Localize("Minusbuchung_Buchung_Success", buchResult.MengeAktuell, buchResult.ArtikelNummer, buchResult.WarenLagerPlatzName);
            var resultSpeech = textToSpeechFormatter.FormatLagerplatz(buchResult.WarenLagerPlatzName);
            var resultSpeechMessage = LocalizationProvider.Localize("Minusbuchung_Buchung_Success_Speech", buchResult.MengeAktuell, buchResult.ArtikelNummer, resultSpeech);

            // One broadcast carries both texts with the Success type.
            TextBroadcastService.Broadcast(TextBroadcastType.Success, resultMessage, resultSpeechMessage);
        }

        #endregion
    }
}

/*
 * Runs the screens of collective picking (Sammelkommissionierung) around one domain model. Start
 * opens the pick list selection page and records its id. After that, changes to the pick data
 * drive navigation. A current position announces its storage location and moves to the pick
 * article page; no position announces completion and returns to the selection page. Domain events
 * open the create and overview pages, and the pick request's refreshing state shows or hides a
 * progress dialog. Terminate calls DeleteWms2Light on the model before the base teardown.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung
{
    public class SammelkommissionierungController : ProcessController
    {
        /// <summary>
        /// Show and Dismiss use the same id, so a dismiss closes the dialog that the matching show
        /// opened.
        /// </summary>
        private const string PickProgressDialogId = "SammelkommissionierungController.Pick";

        private readonly ITextToSpeechFormatter textToSpeechFormatter;

        /// <summary>
        /// Page ids returned by NavigateTo. They serve as targets for GoBackTo and
        /// insertAfterPageId, and as the check for whether the pick page is already current.
        /// </summary>
        private Guid selectPicklistePageId;
        private Guid pickArtikelPageId;


        public SammelkommissionierungController(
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
            IPopupService popupNavigationService)
            : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler, localizationProvider, textBroadcastService, authorizationDomain, alertService, progressService, popupNavigationService)
        {
            this.textToSpeechFormatter = textToSpeechFormatter
                ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
        }

        public Sammelkommissionierung CurrentSammelkommissionierung { get; private set; }

        public override void Start()
        {
            base.Start();
            NavigateToSelectPickliste();
        }

        /// <summary>
        /// The null-conditional call skips the DeleteWms2Light cleanup when no domain model exists.
        /// </summary>
        public override void Terminate()
        {
            CurrentSammelkommissionierung?.DeleteWms2Light();
            base.Terminate();
        }

        protected override void CreateDomainModel()
        {
            CurrentSammelkommissionierung = DomainModelFactory.CreateDomainModel<Sammelkommissionierung>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentSammelkommissionierung = null;
        }

        protected override void RegisterEvents()
        {
            // RegisterEvents and UnRegisterEvents must stay mirror images. Both use the model's
            // PickArtikelServiceRequest, so the model must exist when either runs.
            CurrentSammelkommissionierung.OnCreatePickliste += CurrentSammelkommissionierung_OnCreatePickliste;
            CurrentSammelkommissionierung.OnOverviewRequested += CurrentSammelkommissionierung_OnOverviewRequested;
            CurrentSammelkommissionierung.OnPickDataChanged += CurrentSammelkommissionierung_OnPickDataChanged;
            CurrentSammelkommissionierung.PickArtikelServiceRequest.OnThrewException += PickArtikelServiceRequest_OnThrewException;
            CurrentSammelkommissionierung.PickArtikelServiceRequest.OnIsRefreshingChanged += PickArtikelServiceRequest_OnIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            CurrentSammelkommissionierung.OnCreatePickliste -= CurrentSammelkommissionierung_OnCreatePickliste;
            CurrentSammelkommissionierung.OnOverviewRequested -= CurrentSammelkommissionierung_OnOverviewRequested;
            CurrentSammelkommissionierung.OnPickDataChanged -= CurrentSammelkommissionierung_OnPickDataChanged;
            CurrentSammelkommissionierung.PickArtikelServiceRequest.OnThrewException -= PickArtikelServiceRequest_OnThrewException;
            CurrentSammelkommissionierung.PickArtikelServiceRequest.OnIsRefreshingChanged -= PickArtikelServiceRequest_OnIsRefreshingChanged;
        }

        /// <summary>
        /// true shows the dialog while the pick request runs, and false removes it again.
        /// </summary>
        private void PickArtikelServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
                ProgressService.Show(PickProgressDialogId);
            else
                ProgressService.Dismiss(PickProgressDialogId);
        }


        /// <summary>
        /// Only pick request failures are routed to the shared exception handler here.
        /// </summary>
        private void PickArtikelServiceRequest_OnThrewException(Exception obj)
        {
            ExceptionHandler.HandleException(obj);
        }

        /// <summary>
        /// Null pick data is ignored; a null PicklistenPos means the list has no position left and
        /// counts as finished.
        /// </summary>
        private void CurrentSammelkommissionierung_OnPickDataChanged()
        {
            var pickDaten = CurrentSammelkommissionierung.PickDaten;

            if (pickDaten == null)
                return;

            if (pickDaten.PicklistenPos == null)
            {
                PicklisteFinished();
                return;
            }

            BroadcastLagerPlatz();
            NavigateToPickArtikel();
        }

        private void BroadcastLagerPlatz()
        {
            string rawLagerPlatz = CurrentSammelkommissionierung?.PickDaten?.PicklistenPos?.WarenLagerPlatzName;
            // The formatter may return null, and then no announcement is sent.
            string lagerPlatz = textToSpeechFormatter.FormatLagerplatz(rawLagerPlatz);

            if (lagerPlatz is null)
                return;

            string lagerPlatzMessage = LocalizationProvider.Localize("Kommissionierung_LagerPlatz_Message", lagerPlatz);
            TextBroadcastService.Broadcast(TextBroadcastType.Info, null, lagerPlatzMessage);
        }

        private void PicklisteFinished()
        {
            // The completion text is broadcast before navigating back to the selection page
            // recorded by Start.
            BroadcastPicklisteFinished();
            NavigationService.GoBackTo(selectPicklistePageId);
        }

        private void BroadcastPicklisteFinished()
        {
            // Reads PicklisteKey from the current pick data, which the caller has already checked
            // for null.
            string text = LocalizationProvider.Localize("Sammelkommissionierung_Pickliste_Finished", CurrentSammelkommissionierung.PickDaten.PicklisteKey);
            TextBroadcastService.Broadcast(TextBroadcastType.Success, text);
        }

        private void NavigateToSelectPickliste()
        {
            selectPicklistePageId = NavigateTo("Sammelkommissionierung.SelectPickliste", ViewModelFactory.CreateViewModel<ViewModel.Sammelkommissionierung.SelectPicklisteViewModel>(CurrentSammelkommissionierung), true);
        }

        private void NavigateToPickArtikel()
        {
            // If the pick page is already showing, a later position reuses it instead of stacking
            // another copy. The new page is inserted after the selection page so that going back
            // reaches the selection page.
            if (NavigationService.GetCurrentViewModelId().Equals(pickArtikelPageId))
                return;

            pickArtikelPageId = NavigateTo("Sammelkommissionierung.PickArtikel", ViewModelFactory.CreateViewModel<ViewModel.Sammelkommissionierung.PickArtikelViewModel>(CurrentSammelkommissionierung), insertAfterPageId: selectPicklistePageId);
        }

        private void CurrentSammelkommissionierung_OnCreatePickliste()
        {
            // The page id is not kept, so nothing navigates back to this page by id.
            NavigateTo("Sammelkommissionierung.CreatePickliste", ViewModelFactory.CreateViewModel<ViewModel.Sammelkommissionierung.CreatePicklisteViewModel>(CurrentSammelkommissionierung));
        }

        private void CurrentSammelkommissionierung_OnOverviewRequested()
        {
            NavigateTo("Sammelkommissionierung.PicklisteOverview", ViewModelFactory.CreateViewModel<ViewModel.Kommissionierung.PicklisteOverviewViewModel>(CurrentSammelkommissionierung));
        }
    }
}

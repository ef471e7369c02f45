/*
 * Runs the rolling picking process. It reacts to events from a RollendeKommissionierung domain
 * model and its four service requests by switching pages, showing progress dialogs and alerts, and
 * broadcasting spoken messages. Start opens pick-cart selection as the root page. Every change of
 * PickDaten decides whether the pick list is finished, whether a box swap alert is needed, and
 * which page comes next. Page ids are stored so existing pages can be reached again with GoBackTo
 * instead of being opened twice. Terminate calls DeleteWms2Light on the domain model before the
 * base teardown runs.
 */
namespace CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung
{
    using System;
    using Core;
    using CYLATRO.WMS.MobileApp.Annotations;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Localization;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Result;
    using CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung;

    public class RollendeKommissionierungController : ProcessController
    {
        /// <summary>
        /// Each service request has its own dialog id, so overlapping requests show and dismiss
        /// separate dialogs.
        /// </summary>
        private const string StartPicklisteProgressDialogId = "RollendeKommissionierung.StartPickliste";
        private const string PickProgressDialogId = "RollendeKommissionierungController.Pick";
        private const string BoxenTauschenProgressDialogId = "RollendeKommissionierungController.BoxenTauschen";
        private const string BoxenUmpackenProgressDialogId = "RollendeKommissionierungController.BoxenUmpacken";
        private readonly ITextToSpeechFormatter textToSpeechFormatter;
        /// <summary>
        /// The pick-cart page id serves both as the return target when a list finishes and as the
        /// fourth navigation argument for the pick and repack pages.
        /// </summary>
        private Guid selectPickwagenPageId;
        private Guid pickArtikelPageId;
        /// <summary>
        /// This id and this view model are set together in OnBoxenRequested. OnPickDataChanged
        /// compares the id with the current view model to decide whether to reset the box page
        /// instead of navigating away.
        /// </summary>
        private Guid boxenTauschenViewModelId;
        private BoxenViewModel boxenTauschenViewModel = null;
        private Guid boxenUmpackenPageId;

        public RollendeKommissionierungController([NotNull] IDomainModelFactory domainModelFactory,
            [NotNull] IViewModelFactory viewModelFactory,
            [NotNull] INavigationService navigationService,
            [NotNull] IExceptionHandler exceptionHandler,
            [NotNull] ILocalizationProvider localizationProvider,
            [NotNull] ITextBroadcastService textBroadcastService,
            [NotNull] IAuthorizationDomain authorizationDomain,
            [NotNull] IAlertService alertService,
            [NotNull] IProgressService progressService,
            [NotNull] ITextToSpeechFormatter textToSpeechFormatter,
            [NotNull] IPopupService popupNavigationService)
            : base(domainModelFactory,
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

        public RollendeKommissionierung CurrentRollendeKommissionierung { get; private set; }

        public override void Start()
        {
            base.Start();

            // With true, no GoBackTo is tried and the page always becomes the new root.
            NavigateToSelectPickwagen(true);
        }

        public override void Terminate()
        {
            // The null-conditional call skips the cleanup when no domain model exists.
            this.CurrentRollendeKommissionierung?.DeleteWms2Light();

            base.Terminate();
        }

        protected override void CreateDomainModel()
        {
            this.CurrentRollendeKommissionierung = this.DomainModelFactory.CreateDomainModel<RollendeKommissionierung>();
        }

        protected override void DestroyDomainModel()
        {
            this.CurrentRollendeKommissionierung = null;
        }

        protected override void RegisterEvents()
        {
            // Every subscription here needs its exact counterpart in UnRegisterEvents, and
            // CurrentRollendeKommissionierung and its requests must already exist.
            this.CurrentRollendeKommissionierung.OnCreatePickliste += this.CurrentRollendeKommissionierung_OnCreatePickliste;
            this.CurrentRollendeKommissionierung.OnOverviewRequested += this.CurrentRollendeKommissionierung_OnOverviewRequested;
            this.CurrentRollendeKommissionierung.OnBoxenRequested += this.CurrentRollendeKommissionierung_OnBoxenRequested;
            this.CurrentRollendeKommissionierung.OnPickDataChanged += this.CurrentRollendeKommissionierungOnPickDataChanged;
            this.CurrentRollendeKommissionierung.OnPickArtikelFinished += this.CurrentRollendeKommissionierungOnPickArtikelFinished;
            // ExceptionHandler.HandleException is subscribed as a method group. Removing it later
            // works only if ExceptionHandler returns the same object, because delegate equality
            // compares both the target and the method.
            this.CurrentRollendeKommissionierung.OnStartPicklisteThrewException += this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.OnStartPicklisteBoxenNotEmpty += this.CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty;
            this.CurrentRollendeKommissionierung.OnStartPicklisteExists += this.CurrentRollendeKommissionierung_OnStartPicklisteExists;

            this.CurrentRollendeKommissionierung.PickArtikelServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.PickArtikelServiceRequest.OnIsRefreshingChanged += this.PickArtikelServiceRequest_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.StartPicklisteServiceRequest.OnIsRefreshingChanged += this.StartPickliste_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.BoxenTauschenServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.BoxenTauschenServiceRequest.OnIsRefreshingChanged += this.BoxenTauschenServiceRequest_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.BoxenUmpackenServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.BoxenUmpackenServiceRequest.OnIsRefreshingChanged += this.BoxenUmpackenServiceRequest_OnIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            this.CurrentRollendeKommissionierung.OnCreatePickliste -= this.CurrentRollendeKommissionierung_OnCreatePickliste;
            this.CurrentRollendeKommissionierung.OnOverviewRequested -= this.CurrentRollendeKommissionierung_OnOverviewRequested;
            this.CurrentRollendeKommissionierung.OnBoxenRequested -= this.CurrentRollendeKommissionierung_OnBoxenRequested;
            this.CurrentRollendeKommissionierung.OnPickDataChanged -= this.CurrentRollendeKommissionierungOnPickDataChanged;
            this.CurrentRollendeKommissionierung.OnPickArtikelFinished -= this.CurrentRollendeKommissionierungOnPickArtikelFinished;
            this.CurrentRollendeKommissionierung.OnStartPicklisteThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.OnStartPicklisteBoxenNotEmpty -= this.CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty;
            this.CurrentRollendeKommissionierung.OnStartPicklisteExists -= this.CurrentRollendeKommissionierung_OnStartPicklisteExists;

            this.CurrentRollendeKommissionierung.PickArtikelServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.PickArtikelServiceRequest.OnIsRefreshingChanged -= this.PickArtikelServiceRequest_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.StartPicklisteServiceRequest.OnIsRefreshingChanged -= this.StartPickliste_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.BoxenTauschenServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.BoxenTauschenServiceRequest.OnIsRefreshingChanged -= this.BoxenTauschenServiceRequest_OnIsRefreshingChanged;
            this.CurrentRollendeKommissionierung.BoxenUmpackenServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.CurrentRollendeKommissionierung.BoxenUmpackenServiceRequest.OnIsRefreshingChanged -= this.BoxenUmpackenServiceRequest_OnIsRefreshingChanged;
        }

        private void CurrentRollendeKommissionierung_OnCreatePickliste()
        {
            // The pick-list creation page's id is not kept, so it is pushed fresh on each request.
            var viewModel = this.ViewModelFactory.CreateViewModel<CreatePicklisteViewModel>(this.CurrentRollendeKommissionierung);
            this.NavigateTo("RollendeKommissionierung.CreatePickliste", viewModel);
        }

        private void PickArtikelServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                this.ProgressService.Show(RollendeKommissionierungController.PickProgressDialogId);
                return;
            }

            this.ProgressService.Dismiss(RollendeKommissionierungController.PickProgressDialogId);
        }

        private void BoxenTauschenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                this.ProgressService.Show(RollendeKommissionierungController.BoxenTauschenProgressDialogId);
                return;
            }

            this.ProgressService.Dismiss(RollendeKommissionierungController.BoxenTauschenProgressDialogId);
        }

        private void BoxenUmpackenServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                this.ProgressService.Show(RollendeKommissionierungController.BoxenUmpackenProgressDialogId);
                return;
            }

            this.ProgressService.Dismiss(RollendeKommissionierungController.BoxenUmpackenProgressDialogId);
        }

        private void CurrentRollendeKommissionierungOnPickDataChanged()
        {
            // No pick data means there is nothing to decide, so the handler does nothing.
            var pickData = this.CurrentRollendeKommissionierung?.PickDaten;
            if (pickData is null)
            {
                return;
            }

            // The list counts as finished only when there is no next position and no repack step.
            // For example, if PicklistenPos is null but BoxenUmpacken is set, the list is not
            // finished and the repack page opens.
            var isPicklisteFinished = pickData.PicklistenPos is null && pickData.BoxenUmpacken is null;
            if (isPicklisteFinished)
            {
                this.PicklisteFinished();
            }

            // The swap alert is checked after the finished handling, so it can still appear on top
            // of the pick-cart page when the list has just ended.
            if (pickData.BoxenTauschenResult != null && !pickData.BoxenTauschenResult.AreBoxesEmpty)
            {
                this.DisplayBoxenTauschenAlert(pickData.BoxenTauschenResult);
            }

            // A finished list stops here, after the optional swap alert, so none of the navigation
            // below runs.
            if (isPicklisteFinished)
            {
                return;
            }

            // Priority order: a pending repack wins, then an open box page is reset in place, and
            // only otherwise is the next position announced and the pick page shown.
            if (pickData.BoxenUmpacken != null)
            {
                this.NavigateToBoxenUmpacken();
            }
            else if (this.NavigationService.GetCurrentViewModelId().Equals(this.boxenTauschenViewModelId))
            {
                this.boxenTauschenViewModel.Reset();
            }
            else
            {
                // If, for example, AnzahlBestellungen is 3, the reserved-orders message is sent
                // with the location appended to the speech. At 0 or below, only the location is
                // announced.
                if (pickData.AnzahlBestellungen > 0)
                {
                    this.BroadcastReservierteBestellungenAndLagerPlatz(pickData.AnzahlBestellungen);
                }
                else
                {
                    this.BroadcastLagerPlatz();
                }

                this.NavigateToPickArtikel();
            }
        }

        private void DisplayBoxenTauschenAlert(BoxenTauschenResult result)
        {
            // A missing box place gives a null argument to Localize instead of throwing.
            var fromBox = result.FromBoxPlatz?.BoxPlatzId;
            var toBox = result.ToBoxPlatz?.BoxPlatzId;

            var title = this.LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Title");
            var message = this.LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Message", fromBox, toBox);
            var okButton = this.LocalizationProvider.Localize("RollendeKommissionierung_BoxenTauschen_Ok_Button");

            this.AlertService.DisplayAlert(title, message, okButton);
        }

        private void BroadcastReservierteBestellungenAndLagerPlatz(int anzahl)
        {
            var messageReservierteBestellungen = this.LocalizationProvider.Localize("RollendeKommissionierung_ReservierteBestellungen_Message", anzahl);
            var lagerPlatzMessage = this.GetLagerPlatzMessage();
            if (lagerPlatzMessage is null)
            {
                // Without a spoken location, only the display text is passed and no combined
                // speech is built.
                this.TextBroadcastService.Broadcast(TextBroadcastType.Success, messageReservierteBestellungen);
                return;
            }

            // The display text stays the reserved-orders message, while the speech joins both
            // parts with ". ". For example, messages "A" and "B" are spoken as "A. B".
            var message = $"{messageReservierteBestellungen}. {lagerPlatzMessage}";
            this.TextBroadcastService.Broadcast(TextBroadcastType.Success, messageReservierteBestellungen, message);
        }

        private void BroadcastLagerPlatz()
        {
            var lagerPlatzMessage = this.GetLagerPlatzMessage();
            if (lagerPlatzMessage is null)
            {
                return;
            }

            // Info broadcast with no display text, so the location is only spoken.
            this.TextBroadcastService.Broadcast(TextBroadcastType.Info, null, lagerPlatzMessage);
        }

        private string GetLagerPlatzMessage()
        {
            // Any missing link in the chain passes null to the formatter. A null result from the
            // formatter suppresses the message entirely.
            var lagerPlatz = this.CurrentRollendeKommissionierung?.PickDaten?.PicklistenPos?.WarenLagerPlatzName;
            var lagerPlatzSpeak = this.textToSpeechFormatter.FormatLagerplatz(lagerPlatz);
            if (lagerPlatzSpeak is null)
            {
                return null;
            }

            return this.LocalizationProvider.Localize("Kommissionierung_LagerPlatz_Message", lagerPlatzSpeak);
        }

        private void BroadcastBox()
        {
            // Without a box place name nothing is announced. Otherwise the message is only spoken,
            // like the location announcement.
            var boxplatz = this.CurrentRollendeKommissionierung?.PickDaten?.PicklistenPos?.BoxPlatzName;
            if (boxplatz is null)
            {
                return;
            }

            var message = this.LocalizationProvider.Localize("RollendeKommissionierung_Box_Message", boxplatz);
            this.TextBroadcastService.Broadcast(TextBroadcastType.Info, null, message);
        }

        private void CurrentRollendeKommissionierungOnPickArtikelFinished()
        {
            // Ein anderer Lagerplatz wurde vorgeschlagen, weiterhin PickArtikel Seite anzeigen
            if (this.CurrentRollendeKommissionierung.PickArtikelInfo is null)
            {
                return;
            }

            // The box announcement comes before the page push, so it is spoken as the SelectBox
            // page opens; that page's id is not stored.
            this.BroadcastBox();
            this.NavigateToSelectBox();
        }

        private void PicklisteFinished()
        {
            // Returns to the existing pick-cart page if possible, then shows the completion alert
            // over it.
            this.NavigateToSelectPickwagen(false);

            var title = this.LocalizationProvider.Localize("RollendeKommissionierung_Finished_Title");
            var message = this.LocalizationProvider.Localize("RollendeKommissionierung_Finished_Message");
            var okButton = this.LocalizationProvider.Localize("RollendeKommissionierung_Finished_Ok_Button");

            this.AlertService.DisplayAlert(title, message, okButton);
        }

        private void NavigateToSelectPickwagen(bool replaceRoot)
        {
            // With replaceRoot false, an existing pick-cart page is reused when GoBackTo returns
            // true. Otherwise a new view model is created as root and the stored id is
            // overwritten.
            if (!replaceRoot && this.NavigationService.GoBackTo(this.selectPickwagenPageId))
            {
                return;
            }

            var viewModel = this.ViewModelFactory.CreateViewModel<SelectPickwagenViewModel>(this.CurrentRollendeKommissionierung);
            this.selectPickwagenPageId = this.NavigateTo("RollendeKommissionierung.SelectPickwagen", viewModel, true);
        }

        private void NavigateToPickArtikel()
        {
            // Reuses an already open pick page. Only when GoBackTo returns false is a new page
            // pushed and its id stored.
            if (this.NavigationService.GoBackTo(this.pickArtikelPageId))
            {
                return;
            }

            var viewModel = this.ViewModelFactory.CreateViewModel<PickArtikelViewModel>(this.CurrentRollendeKommissionierung);
            this.pickArtikelPageId = this.NavigateTo("RollendeKommissionierung.PickArtikel", viewModel, false, this.selectPickwagenPageId);
        }

        private void NavigateToBoxenUmpacken()
        {
            // Same reuse rule as the pick page, so repeated repack steps do not stack duplicate
            // pages.
            if (this.NavigationService.GoBackTo(this.boxenUmpackenPageId))
            {
                return;
            }

            var viewModel = this.ViewModelFactory.CreateViewModel<BoxenUmpackenViewModel>(this.CurrentRollendeKommissionierung);
            this.boxenUmpackenPageId = this.NavigateTo("RollendeKommissionierung.BoxenUmpacken", viewModel, false, this.selectPickwagenPageId);
        }

        private void NavigateToSelectBox()
        {
            var viewModel = this.ViewModelFactory.CreateViewModel<SelectBoxViewModel>(this.CurrentRollendeKommissionierung);
            this.NavigateTo("RollendeKommissionierung.SelectBox", viewModel);
        }

        /// <summary>
        /// Navigates to PicklisteOverviewViewModel
        /// </summary>
        private void CurrentRollendeKommissionierung_OnOverviewRequested()
        {
            // The overview view model comes from the Kommissionierung namespace and is created
            // with this rolling domain model. Its page id is not kept.
            var viewModel = this.ViewModelFactory.CreateViewModel<CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung.PicklisteOverviewViewModel>(this.CurrentRollendeKommissionierung);
            this.NavigateTo("RollendeKommissionierung.PicklisteOverview", viewModel);
        }

        private void CurrentRollendeKommissionierung_OnBoxenRequested()
        {
            // The view model is kept so a later PickDaten change can call Reset on it while its
            // page is current.
            this.boxenTauschenViewModel = this.ViewModelFactory.CreateViewModel<BoxenViewModel>(this.CurrentRollendeKommissionierung);
            this.boxenTauschenViewModelId = this.NavigateTo("RollendeKommissionierung.Boxen", this.boxenTauschenViewModel);
        }

        private void StartPickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                // Shown while the start request is refreshing, under its own dialog id.
                this.ProgressService.Show(RollendeKommissionierungController.StartPicklisteProgressDialogId);
                return;
            }

            this.ProgressService.Dismiss(RollendeKommissionierungController.StartPicklisteProgressDialogId);
        }

        private void CurrentRollendeKommissionierung_OnStartPicklisteExists()
        {
            var title = this.LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Title");
            var message = this.LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Message");
            var accept = this.LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Accept_Button");
            var cancel = this.LocalizationProvider.Localize("RollendeKommissionierung_Fortsetzen_Cancel_Button");

            // Accepting reruns the PickDaten handler directly, continuing with the existing pick
            // data. Cancelling passes no callback, so nothing further happens.
            this.AlertService.DisplayAlert(title, message, accept, this.CurrentRollendeKommissionierungOnPickDataChanged, cancel);
        }

        private void CurrentRollendeKommissionierung_OnStartPicklisteBoxenNotEmpty()
        {
            var errorText = this.LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_Boxen_Not_Empty_Error");
            // The error is broadcast as display text only, with no separate speech text, and the
            // user stays on the pick-cart page.
            this.TextBroadcastService.Broadcast(TextBroadcastType.Error, errorText);
        }
    }
}

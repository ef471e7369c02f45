/*
 * Drives the settings screens. It creates a SettingsDomain, subscribes to its selection events and
 * answers each one by navigating to a named page. Most of those pages get a view model built on
 * that same domain object, so they share state such as MobileServerInProcess. Start opens the
 * overview page, while StartWithServerList skips it and opens the server list directly. Saving a
 * server goes back one page, and the add and edit events both open the same entry page, which
 * differs only in what the domain put into MobileServerInProcess beforehand.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using System;


namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// The domain model lives from CreateDomainModel to DestroyDomainModel. The handlers below are
    /// attached to it in RegisterEvents and removed in UnRegisterEvents.
    /// </summary>
    public class SettingsController : ProcessController
    {
        /// <summary>
        /// Set by CreateDomainModel and reset to null by DestroyDomainModel. Most pages opened here
        /// receive this instance, so they read and write the same data.
        /// </summary>
        public SettingsDomain CurrentSettingsDomain { get; private set; }

        private readonly IStorage storage;
        private readonly IFeedbackInputManager feedbackInputManager;
        private readonly IApplicationInfo applicationInfo;

        public SettingsController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory, INavigationService navigationService, 
            IExceptionHandler exceptionHandler, ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService, 
            IAuthorizationDomain authorizationDomain, IAlertService alertService, IProgressService progressService, IStorage storage, 
            IFeedbackInputManager feedbackInputManager, IPopupService popupNavigationService, IApplicationInfo applicationInfo)
            : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler, localizationProvider, textBroadcastService, authorizationDomain, alertService, progressService, popupNavigationService)
        {
            // Each injected service is checked here, so a null dependency fails at construction
            // rather than in the first handler that uses it.
            this.storage = storage ?? throw new ArgumentNullException(nameof(storage));
            this.feedbackInputManager = feedbackInputManager ?? throw new ArgumentNullException(nameof(feedbackInputManager));
            this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));

        }

        #region Override Methods

        public override void Start()
        {
            // The overview page is built on CurrentSettingsDomain, and the same instance backs the
            // sub-pages reached from it through the event handlers below.
            base.Start();
            NavigateTo("Settings.Overview", ViewModelFactory.CreateViewModel<SettingsViewModel>(CurrentSettingsDomain));
        }

        /**
         * Startet die Bearbeitung der MobileServer Liste.
         */
        public void StartWithServerList()
        {
            // Same setup as Start, but the overview page is not pushed, so the server list is the
            // first settings page shown.
            base.Start();

            NavigateToServerList();
        }

        #endregion

        #region Domains

        protected override void CreateDomainModel()
        {
            CurrentSettingsDomain = DomainModelFactory.CreateDomainModel<SettingsDomain>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentSettingsDomain = null;
        }

        #endregion

        #region Events

        protected override void RegisterEvents()
        {

            // Each handler attached here has a matching removal in UnRegisterEvents. A new event
            // must be added in both places, otherwise the domain's event keeps a delegate pointing
            // at this controller.
            CurrentSettingsDomain.OnMobileServerSaved += CurrentSettings_OnMobileServerSaved;
            CurrentSettingsDomain.OnOverviewServerSelected += CurrentSettings_OnOverviewServerSelected;
            CurrentSettingsDomain.OnOverviewLogSelected += CurrentSettings_OnOverviewLogSelected;
            CurrentSettingsDomain.OnOverviewSoundsSelected += CurrentSettings_OnOverviewSoundsSelected;
            CurrentSettingsDomain.OnOverviewInputSelected += CurrentSettings_OnOverviewInputSelected;
            CurrentSettingsDomain.OnInputMengenEingabeLayoutSelected += CurrentSettings_OnInputMengenEingabeLayoutSelected;
            CurrentSettingsDomain.OnOverviewBluetoothSelected += CurrentSettings_OnOverviewBluetoothSelected;
            CurrentSettingsDomain.OnOverviewFeedbackSelected += CurrentSettings_OnOverviewFeedbackSelected;
            CurrentSettingsDomain.OnMobileServerInListSelected += CurrentSettings_OnMobileServerInListSelected;
            CurrentSettingsDomain.OnAddMobileServer += CurrentSettings_OnAddMobileServer;
            CurrentSettingsDomain.OnOverviewDashboardSelected += CurrentSettings_OnOverviewDashboardSelected;
        }

        protected override void UnRegisterEvents()
        {
            // Returns early when DestroyDomainModel has already cleared the domain, so
            // unregistering after teardown does nothing instead of dereferencing null.
            if (CurrentSettingsDomain == null) return;
            CurrentSettingsDomain.OnMobileServerSaved -= CurrentSettings_OnMobileServerSaved;
            CurrentSettingsDomain.OnOverviewServerSelected -= CurrentSettings_OnOverviewServerSelected;
            CurrentSettingsDomain.OnOverviewLogSelected -= CurrentSettings_OnOverviewLogSelected;
            CurrentSettingsDomain.OnOverviewSoundsSelected -= CurrentSettings_OnOverviewSoundsSelected;
            CurrentSettingsDomain.OnOverviewInputSelected -= CurrentSettings_OnOverviewInputSelected;
            CurrentSettingsDomain.OnInputMengenEingabeLayoutSelected -= CurrentSettings_OnInputMengenEingabeLayoutSelected;
            CurrentSettingsDomain.OnOverviewBluetoothSelected -= CurrentSettings_OnOverviewBluetoothSelected;
            CurrentSettingsDomain.OnOverviewFeedbackSelected -= CurrentSettings_OnOverviewFeedbackSelected;
            CurrentSettingsDomain.OnMobileServerInListSelected -= CurrentSettings_OnMobileServerInListSelected;
            CurrentSettingsDomain.OnAddMobileServer -= CurrentSettings_OnAddMobileServer;
            CurrentSettingsDomain.OnOverviewDashboardSelected -= CurrentSettings_OnOverviewDashboardSelected;
        }

        private void CurrentSettings_OnOverviewBluetoothSelected()
        {
            // Unlike the other pages, the Bluetooth scanner view model is created with null
            // instead of the settings domain, so it shares none of the domain's state.
            NavigateTo("Settings.BluetoothScanner", ViewModelFactory.CreateViewModel<BluetoothScannerViewModel>(null));
        }

        private void CurrentSettings_OnOverviewFeedbackSelected()
        {
            // The check is a plain string prefix that includes the trailing dot. A technical
            // version beginning "1.4." gets a German notice alert with a single OK button. One
            // beginning "1.40." does not match and opens the feedback activity.
            if (applicationInfo.GetTechnicalVersion().StartsWith("1.4."))
            {
                AlertService.DisplayAlert("Hinweis", "Aufgrund von technischen Änderungen durch Microsoft, steht die gewohnte Feedback-Funktion in Version 1.4 leider nicht mehr zur Verfügung. Wir haben die Funktion auf einer neuen Basis mit CYLATRO-eigenen Servern neu entwickelt. Ab Version 1.5 steht die Feedbackfunktion in leicht abgeänderter Funktionsweise für unsere Kunden wieder zur Verfügung. Möchten Sie die Funktion weiterhin verwenden, müssen Sie bitte ein Update von CYLATRO-Wawi und CYLATRO-WMS Mobile auf 1.5 oder aktueller durchführen.", "OK");
            }
            else
            {
                // This path hands off to the feedback input manager and pushes no page through
                // NavigationService.
                feedbackInputManager.ShowFeedbackActivity();
            }
        }

        private void CurrentSettings_OnOverviewServerSelected()
        {
            // The overview's server entry and StartWithServerList share NavigateToServerList, so
            // both open the same list page over the same domain.
            NavigateToServerList();
        }

        private void CurrentSettings_OnOverviewLogSelected()
        {
            // The sounds, input, MengenEingabeLayout and dashboard handlers below follow the same
            // pattern as this one: a page key plus a new view model over CurrentSettingsDomain.
            NavigateTo("Settings.Log", ViewModelFactory.CreateViewModel<LogViewModel>(CurrentSettingsDomain));
        }

        private void CurrentSettings_OnOverviewSoundsSelected()
        {
            NavigateTo("Settings.Sounds", ViewModelFactory.CreateViewModel<SoundsViewModel>(CurrentSettingsDomain));
        }

        private void CurrentSettings_OnOverviewInputSelected()
        {
            NavigateTo("Settings.Input", ViewModelFactory.CreateViewModel<InputSettingsViewModel>(CurrentSettingsDomain));
        }

        private void CurrentSettings_OnInputMengenEingabeLayoutSelected()
        {
            NavigateTo("Settings.MengenEingabeLayout", ViewModelFactory.CreateViewModel<MengenEingabeLayoutSettingsViewModel>(CurrentSettingsDomain));
        }


        private void CurrentSettings_OnOverviewDashboardSelected()
        {
            NavigateTo("Settings.Dashboard", ViewModelFactory.CreateViewModel<DashboardSettingsViewModel>(CurrentSettingsDomain));
        }

        private void NavigateToServerList()
        {
            // A new list view model is built on each call, so each visit gets a fresh instance
            // over the same domain data.
            NavigateTo("Settings.MobileServerList", ViewModelFactory.CreateViewModel<MobileServerListViewModel>(CurrentSettingsDomain));
        }

        /**
         * Event, das nach dem Speichern des Mobile Servers zurücknavigiert.
         */
        private void CurrentSettings_OnMobileServerSaved()
        {
            // Pops exactly one page, which returns to the page that opened the entry page.
            NavigationService.GoBack(1);
        }

        /**
         * Event um eine neuen Datensatz in der Liste anzulegen.
         */
        private void CurrentSettings_OnAddMobileServer()
        {
            // Add and edit open the same page. The difference is MobileServerInProcess, which the
            // domain sets to a new, empty server before raising OnAddMobileServer.
            NavigateToEnterMobileServer();
        }

        /**
         * Event um einen Datensatz in der Liste zu bearbeiten.
         */
        private void CurrentSettings_OnMobileServerInListSelected(Model.MobileServer obj)
        {
            // The server passed in is not used here. The entry page works on the copy that the
            // domain stored in MobileServerInProcess before raising this event.
            NavigateToEnterMobileServer();
        }


        private void NavigateToEnterMobileServer()
        {
            // A new entry view model is created on each call and no reference to it is kept, so,
            // unlike in StartupController, no appearing handler is attached.
            NavigateTo("Settings.EnterMobileServer", ViewModelFactory.CreateViewModel<EnterMobileServerViewModel>(CurrentSettingsDomain));
        }


        #endregion
    }
}

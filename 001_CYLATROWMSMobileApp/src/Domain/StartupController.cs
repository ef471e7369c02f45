/*
 * Decides where the app starts and routes between the startup pages, all built on one Startup
 * domain object. Start goes by what SettingsData holds: with a server and a token it logs in by
 * token, with a server but no token it opens the login page, and with no server it opens the
 * server entry page. The entry view model is kept in a field so its appearing handler can be
 * removed when the page is opened again or the controller terminates. Choosing settings is only
 * passed on through OnServerSettingsSelected.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Startup;
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /**
     * Präsentation und Logik für die Startseite.
     */
    public class StartupController : ProcessController
    {
        /**
         * Event, wenn die Servereinstellungen gewählt wurden.
         */
        public event Action OnServerSettingsSelected;

        public Startup CurrentStartup { get; private set; }


        private readonly ISettingsData settingsData;
        private readonly ILogger logger;

        /// <summary>
        /// Null until the entry page has been opened once. Afterwards it lets the appearing handler
        /// on the latest entry page be detached.
        /// </summary>
        private EnterMobileServerViewModel enterMobileServerViewModel;

        public StartupController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory, INavigationService navigationService, IExceptionHandler exceptionHandler, 
            ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService, IAuthorizationDomain authorizationDomain, IAlertService alertService, 
            IProgressService progressService, ISettingsData settingsData, IPopupService popupNavigationService, ILogger logger)
            : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler, localizationProvider, textBroadcastService, authorizationDomain, alertService, progressService, popupNavigationService)
        {
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #region Override Methods

        public override void Start()
        {
            base.Start();

            // Wenn wir eine Serveradresse gespeichert haben *und* auch einen Token haben, dann autorisieren wir damit 
            if (settingsData.HasMobileServer())
            {
                if (settingsData.HasMobileServerWithToken())
                {
                    logger.Log($"{nameof(StartupController)}.{nameof(Start)}: Mobile server and token set");
                    // This branch pushes no page itself and leaves the outcome to the
                    // authorization domain.
                    AuthorizationDomain.LoginByAuthorizationToken();
                }
                else
                {
                    // Both values use null-conditional access, so an unset current server shows up
                    // as empty text in the log line.
                    logger.Log($"{nameof(StartupController)}.{nameof(Start)}: Mobile server without token {settingsData.CurrentMobileServer?.Name} {settingsData.CurrentMobileServer?.LastLoginUserName}");
                    NavigateToLogin();
                }
            }
            else // ansonsten starten wir mit der Angabe des Servers und der Anmeldung.
            {
                logger.Log($"{nameof(StartupController)}.{nameof(Start)}: No mobile server set");
                NavigateToEnterMobileServer();
            }
        }




        public override void Terminate()
        {
            base.Terminate();

            // Detaches the handler attached in NavigateToEnterMobileServer. Skipped when the entry
            // page was never opened.
            if (enterMobileServerViewModel != null)
            {
                enterMobileServerViewModel.OnAppearingEvent -= EnterMobileServerViewModel_OnAppearing;
            }
        }

        #endregion

        #region Domains

        protected override void CreateDomainModel()
        {
            CurrentStartup = DomainModelFactory.CreateDomainModel<Startup>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentStartup = null;
        }

        #endregion

        #region Events

        protected override void RegisterEvents()
        {
 
            CurrentStartup.OnMobileServerSelected += CurrentStartupOnMobileServerSelected;
            CurrentStartup.OnSettingsSelected += CurrentStartup_OnSettingsSelected;

            
        }

        protected override void UnRegisterEvents()
        {
            // Returns when DestroyDomainModel has already cleared the domain, as in
            // SettingsController.
            if (CurrentStartup == null) return;

            CurrentStartup.OnMobileServerSelected -= CurrentStartupOnMobileServerSelected;

            CurrentStartup.OnSettingsSelected -= CurrentStartup_OnSettingsSelected;
        }

        private void CurrentStartup_OnSettingsSelected()
        {
            // The controller only re-raises the request; opening the settings is left to the
            // subscribers of OnServerSettingsSelected.
            OnServerSettingsSelected?.Invoke();
        }


        /**
         * Navigiert zur Eingabe eines neuen Mobile Servers.
         */
        private void NavigateToEnterMobileServer()
        {
            // The entry page starts from a new, empty server. Saving it goes through
            // Startup.SaveMobileServerInProcess, which also makes it current.
            CurrentStartup.MobileServerInProcess = new Model.MobileServer();

            // Wir löschen eventuell von der der vorgängigen Login Anzeige den Event
            if (enterMobileServerViewModel != null)
            {
                // An older view model left subscribed would still run the redirect in
                // EnterMobileServerViewModel_OnAppearing when it appears.
                enterMobileServerViewModel.OnAppearingEvent -= EnterMobileServerViewModel_OnAppearing;
            }

            enterMobileServerViewModel = ViewModelFactory.CreateViewModel<EnterMobileServerViewModel>(CurrentStartup);

            enterMobileServerViewModel.OnAppearingEvent += EnterMobileServerViewModel_OnAppearing;
            NavigateTo("Startup.EnterMobileServer", enterMobileServerViewModel, true);
        }

        /**
         * Event um nach dem Anlegen des neuen Mobile Servers in die richtige Oberfläche zu navigieren,
         */
        private void EnterMobileServerViewModel_OnAppearing(ViewModel.Base.BaseViewModel viewModel)
        {
            // Runs whenever the entry page raises OnAppearingEvent. If at least one server is
            // stored, the page is left for login; with an empty list the entry page stays.
            var defaultMobileServer = settingsData.MobileServers.FirstOrDefault();

            if (defaultMobileServer != null)
            {
                // Den ersten setzen wir als CurrentServer sofern noch nichts gesetzt ist 
                if (!settingsData.HasMobileServer()) { settingsData.CurrentMobileServer = defaultMobileServer; }

                // An existing current server is kept; only a missing one is filled in with the
                // first list entry before login opens.
                NavigateToLogin();
            }
        }

        /// <summary>
        /// Navigiert zur Anzeige Login
        /// </summary>
        private void NavigateToLogin()
        {
            // Each path to login builds a new LoginViewModel over the same CurrentStartup, so
            // choices already stored in the domain carry over.
            NavigateTo("Startup.Login", ViewModelFactory.CreateViewModel<LoginViewModel>(CurrentStartup), true);
        }


        private void CurrentStartupOnMobileServerSelected()
        {
            // Raised by Startup.SaveMobileServerInProcess after the server has been saved and made
            // current.
            logger.Log($"{nameof(StartupController)}.{nameof(CurrentStartupOnMobileServerSelected)}");

            NavigateToLogin();
        }

        #endregion



    }
}

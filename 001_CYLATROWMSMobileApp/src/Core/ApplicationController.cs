/*
 * Coordinates app-wide navigation and input. Each Navigate method gets a process controller from
 * the factory and starts it through SetRootController. Settings and the Show methods instead pause
 * the current controller, start a new one, and resume whichever controller is current once the new
 * one terminates. Bluetooth input is trimmed, logged and forwarded to the current view model. A
 * one-second timer runs only while the app is active and auto focus is enabled, and asks the
 * visible page or an appearing popup to focus its input. Dispose detaches the three subscriptions
 * made in the constructor.
 */
using System;
using System.ComponentModel;
using System.Timers;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Holds handlers on the Bluetooth service, settings data and navigation service from
    /// construction until Dispose, so it must be disposed to release them.
    /// </summary>
    public sealed class ApplicationController : IApplicationController
    {
        private readonly IBluetoothService bluetoothService;
        private readonly ISettingsData settingsData;
        private readonly IViewModelFactory viewModelFactory;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly ProcessControllerFactory processControllerFactory;
        private readonly INavigationService navigationService;
        private readonly IPopupPresenter popupPresenter;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILogger logger;
        private readonly IFeedbackInputManager feedbackInputManager;

        /// <summary>
        /// Created lazily on the first read of MenuViewModel and reused afterwards.
        /// </summary>
        private MenuViewModel menuViewModel;
        /// <summary>
        /// Stays null until auto focus is first needed. After that, the same instance is only
        /// enabled or disabled, and it is disposed in Dispose.
        /// </summary>
        private Timer autoFocusTimer;
        /// <summary>
        /// Start and Resume set this flag, and Sleep and Stop clear it. Every change re-evaluates
        /// the auto-focus timer.
        /// </summary>
        private bool isAppActive;

        /// <summary>
        /// Every dependency is required. A null argument throws ArgumentNullException before any
        /// event is subscribed.
        /// </summary>
        public ApplicationController(ProcessControllerFactory processControllerFactory, INavigationService navigationService, ILogger logger, IFeedbackInputManager feedbackInputManager, IBluetoothService bluetoothService, ISettingsData settingsData, IViewModelFactory viewModelFactory, IMainThreadDispatcher mainThreadDispatcher,  IPopupPresenter popupPresenter, ILocalizationProvider localizationProvider)
        {
            this.processControllerFactory = processControllerFactory ?? throw new ArgumentNullException(nameof(processControllerFactory));
            this.navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.feedbackInputManager = feedbackInputManager ?? throw new ArgumentNullException(nameof(feedbackInputManager));

            this.bluetoothService = bluetoothService ?? throw new ArgumentNullException(nameof(bluetoothService));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            this.popupPresenter = popupPresenter ?? throw new ArgumentNullException(nameof(popupPresenter));
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));

            // These subscriptions are mirrored by the removals in Dispose, so keep both lists in
            // step when adding an event.
            this.bluetoothService.OnInputReceived += BluetoothService_OnInputReceived;
            this.settingsData.PropertyChanged += SettingsData_PropertyChanged;
            this.navigationService.OnProcessControllerRemoved += NavigationService_OnProcessControllerRemoved;
        }

        /// <summary>
        /// Queried anew on every use rather than cached, so it always reflects the navigation
        /// service's current state.
        /// </summary>
        private IProcessController CurrentController => navigationService.GetCurrentProcessController();
        
        /// <summary>
        /// The ?? assignment creates the menu view model through the factory once, and later reads
        /// return the same instance.
        /// </summary>
        public MenuViewModel MenuViewModel => menuViewModel ?? (menuViewModel = viewModelFactory.CreateViewModel<MenuViewModel>());

        public bool IsAppActive
        {
            get => isAppActive;
            set
            {
                // Skipping unchanged values avoids re-evaluating the timer on repeated Sleep or
                // Resume calls.
                if (isAppActive == value)
                {
                    return;
                }

                isAppActive = value;
                // Going inactive disables the timer. Going active re-enables it only if the
                // auto-focus setting is also on.
                UpdateAutoFocusTimer();
            }
        }

        public void Dispose()
        {
            bluetoothService.OnInputReceived -= BluetoothService_OnInputReceived;
            settingsData.PropertyChanged -= SettingsData_PropertyChanged;
            navigationService.OnProcessControllerRemoved -= NavigationService_OnProcessControllerRemoved;
            // The timer may never have been created, hence the null-conditional dispose.
            autoFocusTimer?.Dispose();
        }

        public void Start()
        {
            // Marking the app active first lets the timer start before the startup controller
            // runs.
            IsAppActive = true;
            
            NavigateToStartup();
        }

        public void Sleep()
        {
            IsAppActive = false;
        }

        public void Resume()
        {
            IsAppActive = true;
        }

        public void Stop()
        {
            IsAppActive = false;
            // Passing null to SetRootController starts nothing. After Stop, no controller runs
            // until Start or a Navigate call.
            navigationService.Reset();
            SetRootController(null);
        }

        public void NavigateToStartup()
        {
            var startupController = processControllerFactory.CreateProcessController<StartupController>();
            // OnFinished is removed again inside its own handler, so this subscription fires the
            // dashboard navigation once per startup controller.
            startupController.OnFinished += StartupController_OnFinished;
            // Removing before adding keeps a single server-settings handler, even if the factory
            // returns an already subscribed controller.
            // NavigationService_OnProcessControllerRemoved detaches it again.
            startupController.OnServerSettingsSelected -= StartupController_OnServerSettingsSelected;
            startupController.OnServerSettingsSelected += StartupController_OnServerSettingsSelected;

            SetRootController(startupController);
        }

        public void NavigateToDashboard()
        {
            var dashboardController = processControllerFactory.CreateProcessController<DashboardController>();

            SetRootController(dashboardController);
        }
        
        public void NavigateToFreierWareneingang()
        {
            var freierWareneingangController = processControllerFactory.CreateProcessController<FreierWareneingangController>();

            SetRootController(freierWareneingangController);
        }
        
        public void NavigateToPlusbuchung()
        {
            var plusbuchungController = processControllerFactory.CreateProcessController<PlusbuchungController>();

            SetRootController(plusbuchungController);
        }
        
        public void NavigateToMinusbuchung()
        {
            var minusbuchungController = processControllerFactory.CreateProcessController<MinusbuchungController>();

            SetRootController(minusbuchungController);
        }
        
        public void NavigateToSammelkommissionierung()
        {
            var sammelkommissionierungController = processControllerFactory.CreateProcessController<SammelkommissionierungController>();

            SetRootController(sammelkommissionierungController);
        }
        
        public void NavigateToArtikelzustand()
        {
            var artikelzustandController = processControllerFactory.CreateProcessController<ArtikelzustandController>();

            SetRootController(artikelzustandController);
        }
        
        /// <summary>
        /// Steps back one level when the navigation service allows it and reports whether it did.
        /// It returns false when there is nothing to go back to.
        /// </summary>
        public bool HandleGoBackRequest()
        {
            if (!navigationService.CanGoBack())
            {
                return false;
            }

            navigationService.GoBack(1);
            return true;
        }
        
        /// <summary>
        /// Unlike HandleGoBackRequest, the back button navigates only while IsAutoFocusEnabled
        /// holds: setting on, app active, timer running and no menu overlay. Otherwise it returns
        /// false without navigating.
        /// </summary>
        public bool HandleBackButtonPressed()
        {
            if (!IsAutoFocusEnabled())
            {
                return false;
            }

            if (!navigationService.CanGoBack())
            {
                return false;
            }
            
            navigationService.GoBack(1);
            return true;
        }

        public void NavigateToBoxenFuellen()
        {
            var boxenFuellenController = processControllerFactory.CreateProcessController<BoxenFuellenController>();

            SetRootController(boxenFuellenController);
        }

        public void NavigateToSettings()
        {
            // PushController pauses the current controller before Start is called on the settings
            // controller.
            var settingsController = processControllerFactory.CreateProcessController<SettingsController>();
            
            PushController(settingsController);

            settingsController.Start();
        }
        
        public void NavigateToInformationenStartPage()
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();
            
            SetRootController(infoController);
        }

        /// <summary>
        /// Each Show method follows the same order. It creates a fresh InfoController, pauses the
        /// current controller and hooks termination via PushController, then starts the new
        /// controller with the chosen item.
        /// </summary>
        public void ShowArtikelInformationen(Artikel artikel)
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();

            PushController(infoController);
            
            infoController.StartWithArtikel(artikel);
        }
        
        public void ShowLagerPlatzInformationen(WarenLagerPlatz lagerPlatz)
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();

            PushController(infoController);
            
            infoController.StartWithLagerPlatz(lagerPlatz);
        }
        
        public void ShowImageInformationen(Image image)
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();

            PushController(infoController);
            
            infoController.StartWithImage(image);
        }
        
        public void ShowArtikelImage(Artikel artikel)
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();

            PushController(infoController);
            
            infoController.StartWithArtikelImage(artikel);
        }
        
        public void ShowBoxPlatzInformationen(BoxPlatz platz)
        {
            var infoController = processControllerFactory.CreateProcessController<InfoController>();

            PushController(infoController);
            
            infoController.StartWithBoxPlatz(platz);
        }
        
        public void NavigateToWareneingang()
        {
            var wareneingangController = processControllerFactory.CreateProcessController<WareneingangController>();

            SetRootController(wareneingangController);
        }

        /// <summary>
        /// A null input stays null after the null-conditional Trim and is still logged and
        /// forwarded. Surrounding whitespace is removed, so "  4711\r\n" becomes "4711".
        /// </summary>
        public void HandleBluetoothInput(string input)
        {
            var trimmedInput = input?.Trim();
            logger.Log($"{nameof(HandleBluetoothInput)}: {trimmedInput}");

            // If no view model is current, the input is dropped.
            navigationService.GetCurrentViewModel()?.HandleBluetoothInput(trimmedInput);
        }

        public void NavigateToRollendeKommissionierung()
        {
            var wareneingangController = processControllerFactory.CreateProcessController<RollendeKommissionierungController>();

            SetRootController(wareneingangController);
        }
        
        public void NavigateToInventur()
        {
            var inventurController = processControllerFactory.CreateProcessController<InventurController>();

            SetRootController(inventurController);
        }
        
        public void NavigateToUmlagerung()
        {
            var umlagerungController = processControllerFactory.CreateProcessController<UmlagerungController>();

            SetRootController(umlagerungController);
        }
        
        public void NavigateToEinlagerung()
        {
            var einlagerungController = processControllerFactory.CreateProcessController<EinlagerungController>();

            SetRootController(einlagerungController);
        }
        
        public void NavigateToSammelUmlagerung()
        {
            var sammelUmlagerungController = processControllerFactory.CreateProcessController<SammelUmlagerungController>();

            SetRootController(sammelUmlagerungController);
        }
        
        public void NavigateToNachschub()
        {
            var nachschubController = processControllerFactory.CreateProcessController<NachschubController>();

            SetRootController(nachschubController);
        }

        /// <summary>
        /// The previous title is used only when it is non-empty and at most 12 characters long. For
        /// example, "Inventur" (8 characters) is returned as is, while an empty title or one of 13
        /// or more characters falls back to the localized default.
        /// </summary>
        public string GetPrevTitleOrDefault()
        {
            var prevTitle = navigationService.GetPrevTitle();
            return !string.IsNullOrEmpty(prevTitle) && prevTitle.Length < 13
                ? prevTitle
                : localizationProvider.Localize("Application_BackButton_DefaultTitle");
        }

        /// <summary>
        /// This settings controller is created and started with the server list directly, without
        /// PushController, so nothing is paused here.
        /// </summary>
        private void StartupController_OnServerSettingsSelected()
        {
            processControllerFactory.CreateProcessController<SettingsController>().StartWithServerList();
        }

        /// <summary>
        /// Detaching first ensures that a later OnFinished from the same controller does not
        /// navigate to the dashboard again.
        /// </summary>
        private void StartupController_OnFinished(IProcessController processController, object o)
        {
            processController.OnFinished -= StartupController_OnFinished;
            NavigateToDashboard();
        }

        /// <summary>
        /// Starts the given controller. A null argument does nothing.
        /// </summary>
        private void SetRootController(IProcessController processController)
        {
            processController?.Start();
        }

        /// <summary>
        /// Pauses the current controller and subscribes to the new controller's termination. The
        /// caller starts the new controller afterwards.
        /// </summary>
        private void PushController(IProcessController processController)
        {
            CurrentController?.Pause();

            processController.OnTerminated += ProcessController_OnTerminated;
        }

        private void ProcessController_OnTerminated(IProcessController processController)
        {
            // Unsubscribing first means each pushed controller triggers at most one resume.
            processController.OnTerminated -= ProcessController_OnTerminated;

            // Resumes whichever controller the navigation service reports as current after the
            // pushed one has terminated.
            CurrentController?.Resume();
        }

        private void BluetoothService_OnInputReceived(string input)
        {
            HandleBluetoothInput(input);
        }
        
        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the AutoFocusEnabled setting affects the timer, and other settings changes are
            // ignored.
            if (e.PropertyName.Equals(nameof(settingsData.AutoFocusEnabled)))
            {
                UpdateAutoFocusTimer();
            }
        }

        /// <summary>
        /// Keeps the timer enabled exactly while the setting and IsAppActive are both true.
        /// Otherwise an existing timer is only disabled, not disposed, so it can be re-enabled
        /// later.
        /// </summary>
        private void UpdateAutoFocusTimer()
        {
            if (settingsData.AutoFocusEnabled && IsAppActive)
            {
                if (autoFocusTimer == null)
                {
                    // The interval is 1000 milliseconds, so auto focus is attempted about once per
                    // second.
                    autoFocusTimer = new Timer(1000);
                    autoFocusTimer.Elapsed += AutoFocusTimerElapsed;
                }

                autoFocusTimer.Enabled = true;
                return;
            }
            
            if (autoFocusTimer != null)
            {
                autoFocusTimer.Enabled = false;
            }
        }
        
        private void AutoFocusTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the tick is
            // marshalled to the main thread before view models are touched.
            mainThreadDispatcher.Invoke(OnAutoFocusTimerTick);
        }

        private void OnAutoFocusTimerTick()
        {
            // Checked again on the main thread, because the setting, app state or menu overlay may
            // have changed since the timer elapsed.
            if (!IsAutoFocusEnabled())
            {
                return;
            }

            var viewModel = navigationService.GetCurrentViewModel();
            if (viewModel == null)
            {
                return;
            }
            
            // A popup whose view model reports HasAppearance takes priority over the page beneath
            // it.
            if (popupPresenter?.CurrendPopupPageViewModel?.HasAppearance == true)
            {
                viewModel = popupPresenter.CurrendPopupPageViewModel;
            }

            // View models that are not PageViewModel instances are left unfocused.
            if (viewModel is PageViewModel pageViewModel)
            {
                pageViewModel.AutoFocus();
            }
        }

        /// <summary>
        /// All four conditions must hold: the setting is on, the app is active, the timer exists
        /// and is enabled, and no menu overlay is presented. A timer that was never created counts
        /// as disabled.
        /// </summary>
        private bool IsAutoFocusEnabled()
        {
            if (!settingsData.AutoFocusEnabled)
            {
                return false;
            }

            if (!IsAppActive)
            {
                return false;
            }
            
            if (autoFocusTimer?.Enabled != true)
            {
                return false;
            }

            if (navigationService.IsMenuOverlayPresented())
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Every controller removed from navigation is terminated here. For a startup controller,
        /// the server-settings handler added in NavigateToStartup is detached first.
        /// </summary>
        private void NavigationService_OnProcessControllerRemoved(IProcessController processController)
        {
            if (processController is StartupController startupController)
            {
                startupController.OnServerSettingsSelected -= StartupController_OnServerSettingsSelected;
            }

            processController.Terminate();
        }
    }
}

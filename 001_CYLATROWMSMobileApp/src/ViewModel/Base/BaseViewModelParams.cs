using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Data hub for view model related initialization parameters.
    /// </summary>
    public class BaseViewModelParams : IBaseViewModelParams
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewModelParams"/> class.
        /// </summary>
        /// <param name="localizationProvider">
        /// The localization provider to use.
        /// </param>
        /// <param name="dateTimeFormatter">
        /// The date time formatter to use.
        /// </param>
        /// <param name="analyticsTracker">
        /// The analytics tracker to use.
        /// </param>
        /// <param name="mainThreadDispatcher">
        /// The main thread dispatcher to use.
        /// </param>
        /// <param name="textBroadcastService">
        /// The text broadcast service to use.
        /// </param>
        /// <param name="exceptionHandler">
        /// The exception handler to use.
        /// </param>
        /// <param name="viewModelFactory">
        /// The view model factory to use.
        /// </param>
        /// <param name="progressService">
        /// Service that handles the app's progress.
        /// </param>
        /// <param name="soundPlayService">
        /// Service that handles sound playing behavior.
        /// </param>
        /// <param name="settingsData">
        /// The settings data to use.
        /// </param>
        public BaseViewModelParams(
            ILocalizationProvider localizationProvider,
            IDateTimeFormatter dateTimeFormatter,
            IAnalyticsService analyticsTracker,
            IMainThreadDispatcher mainThreadDispatcher,
            ITextBroadcastService textBroadcastService,
            IExceptionHandler exceptionHandler,
            IViewModelFactory viewModelFactory,
            IProgressService progressService,
            ISoundPlayService soundPlayService,
            ISettingsData settingsData)
        {
            // Every dependency is checked here once, so view models built from these parameters
            // can use them without null checks of their own. Passing null for any of them fails
            // construction with an ArgumentNullException that names the parameter.
            DateTimeFormatter = dateTimeFormatter ?? throw new ArgumentNullException(nameof(dateTimeFormatter));
            // The assignment order does not matter to the checks; the first null found decides
            // which parameter name the exception reports.
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            AnalyticsTracker = analyticsTracker ?? throw new ArgumentNullException(nameof(analyticsTracker));
            // The main thread dispatcher is what RelayCommand instances and list group headers use
            // to reach the UI thread, so it must never be null here.
            MainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            TextBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            ExceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            ViewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
            ProgressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            // The sound play service is required even for screens that never play a sound, because
            // PageViewModel plays the ready sound from the shared base.
            SoundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));
            // Settings data is read on every page appearance to decide auto focus and number pad
            // behaviour, so a null value would surface as a failure only once a page appears.
            SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }

        /// <summary>
        /// Gets the localization provider.
        /// </summary>
        public ILocalizationProvider LocalizationProvider { get; }

        /// <summary>
        /// Gets the date time formatter.
        /// </summary>
        public IDateTimeFormatter DateTimeFormatter { get; }

        /// <summary>
        /// Gets the analytics tracker.
        /// </summary>
        public IAnalyticsService AnalyticsTracker { get; }

        /// <summary>
        /// Gets the main thread dispatcher.
        /// </summary>
        public IMainThreadDispatcher MainThreadDispatcher { get; }

        /// <summary>
        /// Gets the text broadcast service.
        /// </summary>
        public ITextBroadcastService TextBroadcastService { get; }

        /// <summary>
        /// Gets the progress service.
        /// </summary>
        public IProgressService ProgressService { get; }

        /// <summary>
        /// Gets the exception handler.
        /// </summary>
        public IExceptionHandler ExceptionHandler { get; }

        /// <summary>
        /// Gets the view model factory.
        /// </summary>
        public IViewModelFactory ViewModelFactory { get; }

        /// <summary>
        /// Gets the sound play service.
        /// </summary>
        public ISoundPlayService SoundPlayService { get; }

        /// <summary>
        /// Gets the settings data.
        /// </summary>
        public ISettingsData SettingsData { get; }
    }
}

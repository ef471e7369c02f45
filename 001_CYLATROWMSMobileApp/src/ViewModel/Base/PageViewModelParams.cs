using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Data hub for paged view model related initialization parameters.
    /// </summary>
    public class PageViewModelParams : BaseViewModelParams, IPageViewModelParams
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageViewModelParams"/> class.
        /// </summary>
        /// <param name="userStateViewModel">
        /// The UserStateViewModel to use.
        /// </param>
        /// <param name="navigationService">
        /// The navigation service to use.
        /// </param>
        /// <param name="alertService">
        /// The alert service to use.
        /// </param>
        /// <param name="exceptionHandler">
        /// The exception handler to use.
        /// </param>
        /// <param name="viewModelFactory">
        /// The view model factory to use.
        /// </param>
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
        /// <param name="progressService">
        /// Service that handles the app's progress.
        /// </param>
        /// <param name="soundPlayService">
        /// Service that handles sound playing behavior.
        /// </param>
        /// <param name="settingsData">
        /// The settings data to use.
        /// </param>
        /// <param name="actionSheetService">
        /// The action sheet service to use.
        /// </param>
        /// <param name="popupNavigationService">
        /// The popup navigation service to use.
        /// </param>
        public PageViewModelParams(
            UserStateViewModel userStateViewModel,
            INavigationService navigationService,
            IAlertService alertService,
            IExceptionHandler exceptionHandler,
            IViewModelFactory viewModelFactory,
            ILocalizationProvider localizationProvider,
            IDateTimeFormatter dateTimeFormatter,
            IAnalyticsService analyticsTracker,
            IMainThreadDispatcher mainThreadDispatcher,
            ITextBroadcastService textBroadcastService,
            IProgressService progressService,
            ISoundPlayService soundPlayService,
            ISettingsData settingsData,
            IActionSheetService actionSheetService,
            IPopupService popupNavigationService)
            : base(
                  localizationProvider,
                  dateTimeFormatter,
                  analyticsTracker,
                  mainThreadDispatcher,
                  textBroadcastService,
                  exceptionHandler,
                  viewModelFactory,
                  progressService,
                  soundPlayService,
                  settingsData)
        {
            // These checks add the page-level services on top of the base checks. Any null fails
            // before a PageViewModel can be built from these parameters.
            UserStateViewModel = userStateViewModel ?? throw new ArgumentNullException(nameof(userStateViewModel));
            // The navigation service is required because PageViewModel uses it on every appearing
            // and disappearing call to tell whether the page was pushed or popped.
            NavigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            AlertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            // The action sheet service is required because PageViewModel uses it to show the
            // article choice whenever a child article input finds more than one match.
            ActionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            // The popup navigation service is checked for null here like the others, so
            // PageViewModel can expose it to screens without checking it again.
            PopupNavigationService = popupNavigationService ?? throw new ArgumentNullException(nameof(popupNavigationService));
        }

        /// <summary>
        /// Gets the user state view model.
        /// </summary>
        public UserStateViewModel UserStateViewModel { get; }

        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        public INavigationService NavigationService { get; }

        /// <summary>
        /// Gets the alert service.
        /// </summary>
        public IAlertService AlertService { get; }

        /// <summary>
        /// Gets the action sheet service.
        /// </summary>
        public IActionSheetService ActionSheetService { get; }

        /// <summary>
        /// Gets the popup navigation service.
        /// </summary>
        public IPopupService PopupNavigationService { get; }
    }
}

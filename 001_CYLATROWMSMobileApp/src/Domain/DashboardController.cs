/*
 * Process controller for the dashboard screen. It creates a Dashboard, shows it as the root page,
 * and turns the model's events into navigation targets or popup actions. ProcessController.Start
 * creates the model and attaches handlers, then this override builds the view model and navigates
 * to the "Dashboard" page. Settings, feedback and Wareneingang choices leave through
 * OnTargetSelected. Widget and placeholder choices are handled here by opening or closing the
 * widget position popup.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class DashboardController : ProcessController
    {
        private DashboardViewModel dashboardViewModel;

        public DashboardController(
            IDomainModelFactory domainModelFactory,
            IViewModelFactory viewModelFactory,
            INavigationService navigationService,
            IExceptionHandler exceptionHandler,
            ILocalizationProvider localizationProvider,
            ITextBroadcastService textBroadcastService,
            IAuthorizationDomain authorizationDomain,
            IAlertService alertService,
            IProgressService progressService,
            IPopupService popupNavigationService)
            : base(
                domainModelFactory,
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
        }

        /// <summary>
        /// Raised with the chosen target instead of navigating here.
        /// </summary>
        public event Action<TargetSelection> OnTargetSelected;

        public Dashboard CurrentDashboard { get; private set; }

        public override void Start()
        {
            // Must run first: it creates CurrentDashboard, which the view model below is built
            // from.
            base.Start();
            dashboardViewModel = ViewModelFactory.CreateViewModel<DashboardViewModel>(CurrentDashboard);
            // true replaces the navigation root with this page.
            NavigateTo("Dashboard", dashboardViewModel, true);
        }
        protected override void CreateDomainModel()
        {
            CurrentDashboard = DomainModelFactory.CreateDomainModel<Dashboard>();
        }

        protected override void DestroyDomainModel()
        {
            CurrentDashboard = null;
        }

        protected override void RegisterEvents()
        {
            var currentDashboard = CurrentDashboard;

            // Returns quietly when no model exists, e.g. after DestroyDomainModel.
            if (currentDashboard == null)
            {
                return;
            }

            currentDashboard.OnSettingsSelected += CurrentDashboard_OnSettingsSelected;
            currentDashboard.OnFeedbackSelected += CurrentDashboard_OnFeedbackSelected;
            currentDashboard.OnWareneingangSelected += CurrentDashboard_OnWareneingangSelected;
            currentDashboard.OnDashboardWidgetSelected += OnDashboardWidgetSelected;
            currentDashboard.OnPlaceholderSelected += OnPlaceholderSelected;
        }

        /// <summary>
        /// Must detach exactly the handlers RegisterEvents attaches, because Start and Resume call
        /// both back to back.
        /// </summary>
        protected override void UnRegisterEvents()
        {
            var currentDashboard = CurrentDashboard;

            if (currentDashboard == null)
            {
                return;
            }

            currentDashboard.OnFeedbackSelected -= CurrentDashboard_OnFeedbackSelected;
            currentDashboard.OnSettingsSelected -= CurrentDashboard_OnSettingsSelected;
            currentDashboard.OnWareneingangSelected -= CurrentDashboard_OnWareneingangSelected;
            currentDashboard.OnDashboardWidgetSelected -= OnDashboardWidgetSelected;
            currentDashboard.OnPlaceholderSelected -= OnPlaceholderSelected;
        }

        private void CurrentDashboard_OnSettingsSelected()
        {
            OnTargetSelected?.Invoke(TargetSelection.Settings);
        }

        private void CurrentDashboard_OnFeedbackSelected()
        {
            OnTargetSelected?.Invoke(TargetSelection.Feedback);
        }

        private void CurrentDashboard_OnWareneingangSelected()
        {
            OnTargetSelected?.Invoke(TargetSelection.Wareneingang);
        }

        /// <summary>
        /// Opens the popup with a view model bound to the same Dashboard instance.
        /// </summary>
        private void OnDashboardWidgetSelected()
        {
            var selectDashboardWidgetPositionViewModel =
                ViewModelFactory.CreateViewModel<SelectDashboardWidgetPositionViewModel>(CurrentDashboard);
            PopupNavigationService.DisplayPopup("SelectDashboardWidgetPosition", selectDashboardWidgetPositionViewModel);
        }

        /// <summary>
        /// Trace: the placeholder is picked, this refreshes the dashboard view if RefreshView is
        /// set and closes the popup. Dashboard then takes the next queued widget, and that
        /// selection reopens the popup through OnDashboardWidgetSelected.
        /// </summary>
        private void OnPlaceholderSelected()
        {
            dashboardViewModel.RefreshView?.Invoke();
            PopupNavigationService.ClosePopup();
        }

        public enum TargetSelection
        {
            Settings,
            Plusbuchung,
            Wareneingang,
            Feedback
        }
    }
}

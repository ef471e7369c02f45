/*
 * Base class for dashboard charts. It subscribes to a service request's success and failure events
 * in its constructor and unsubscribes in Dispose. Refresh sets IsLoading and starts the request.
 * On success the subclass's AddViewModels rebuilds the items, OnChartItemsChanged fires, and then
 * IsLoading is cleared. On failure, any exception other than exactly NotFoundException goes to the
 * exception handler, and IsLoading is cleared in either case. NumericalAxisSteps works out the
 * gridline spacing from the subclass's GetMax.
 */
using System;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public abstract class ChartViewModel
        : BaseViewModel
    {
        private bool isLoading;

        protected ChartViewModel(IBaseViewModelParams parameters, IServiceRequest serviceRequest, Widget settingsWidget) : base(parameters)
        {
            ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
            SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));

            NotFoundText = LocalizationProvider.Localize("Dashboard_Category_NotFound");

            ServiceRequest.OnSucceeded += ServiceRequestOnSucceeded;
            ServiceRequest.OnThrewException += ServiceRequestOnThrewException;
        }

        public string Title { get; set; }

        public string NotFoundText { get; protected set; }

        public bool IsLoading
        {
            get => isLoading;
            protected set => Set(ref isLoading, value);
        }

        public Action OnChartItemsChanged { get; set; }

        public Widget SettingsWidget { get; }

        public double NumericalAxisSteps
        {
            get
            {
                // Tracing max = 730: (int)Log10 gives 2, so step = 10^1 * 5 = 50. Then 730 / 150 =
                // 4.87, which rounds to 5, giving 250, or about three intervals over the range. A
                // max of 0 is raised to 1, so Log10 never gets zero.
                var max = Math.Max(GetMax(), 1);
                // For small maxima the power of ten falls below 1, so the step is floored at 1.
                // For example, max 5 gives 0.5, which becomes 1, and the result is round(5/3) = 2.
                var step = Math.Max(Math.Pow(10, (int) Math.Log10(max) - 1) * 5, 1);
                var numberOfSteps = max / (step * 3);
                return Math.Max(Math.Round(numberOfSteps, 0), 1) * step;
            }
        }

        public abstract int GetCount();

        public virtual void Refresh()
        {
            IsLoading = true;
            ServiceRequest.Refresh();
        }

        protected IServiceRequest ServiceRequest { get; }

        protected abstract void AddViewModels();

        protected abstract int GetMax();

        protected override void Dispose(bool disposing)
        {
            // The request's events hold a reference to this view model, so they are detached
            // before base disposal.
            ServiceRequest.OnSucceeded -= ServiceRequestOnSucceeded;
            ServiceRequest.OnThrewException -= ServiceRequestOnThrewException;
            base.Dispose(disposing);
        }

        private void ServiceRequestOnSucceeded()
        {
            // Items are rebuilt before the change callback runs, and IsLoading is cleared last, so
            // listeners see the new items while loading is still true.
            AddViewModels();
            OnChartItemsChanged?.Invoke();
            IsLoading = false;
        }

        private void ServiceRequestOnThrewException(Exception exception)
        {
            // The check is for the exact type, so a plain NotFoundException only ends loading.
            // Types derived from it do not match and are reported.
            if (exception.GetType() != typeof(NotFoundException))
            {
                ExceptionHandler.HandleException(exception);
            }
            IsLoading = false;
        }
    }
}

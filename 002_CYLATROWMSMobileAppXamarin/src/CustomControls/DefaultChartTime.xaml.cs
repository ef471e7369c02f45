/*
 * Configures a Telerik chart's axes from a bound date-time chart view model and switches between
 * the chart, a not-found text and a list. Either a new binding context or a changed ViewModel
 * property leads to UpdateViewModel, which refreshes the layout at once and subscribes to the view
 * model's item-change event so later changes refresh it again.
 */
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultChartTime : ContentView
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create("ViewModel",
            typeof(BaseViewModel), typeof(DefaultChartTime));

        public DefaultChartTime()
        {
            InitializeComponent();
        }

        public BaseViewModel ViewModel
        {
            get => (BaseViewModel) GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                UpdateViewModel();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ViewModelProperty.PropertyName)
            {
                UpdateViewModel();
            }
        }

        private void UpdateViewModel()
        {
            if (ViewModel is ChartViewModel viewModel)
            {
                // Applies the items already present, rather than waiting for the next change
                // event.
                OnItemsChangedAction();
                // Removing the handler before adding it keeps repeated calls for the same view
                // model from subscribing it twice.
                viewModel.OnChartItemsChanged -= OnItemsChangedAction;
                viewModel.OnChartItemsChanged += OnItemsChangedAction;
            }
        }

        private void OnItemsChangedAction()
        {
            if (ViewModel is DateTimeChartViewModel viewModel)
            {
                // With no bar items, the chart and not-found text keep their current visibility
                // and axes.
                if (viewModel.BarItems.Count > 0)
                {
                    NumericalAxis.MajorStep = viewModel.NumericalAxisSteps;
                    // The enum cast maps by underlying value, so both enums must share numbering.
                    DateTimeAxis.MajorStepUnit = (Telerik.XamarinForms.Chart.TimeInterval)viewModel.SettingsWidget.Step;
                    // Hourly steps end at the current time, others at midnight today.
                    DateTimeAxis.Maximum = viewModel.SettingsWidget.Step == TimeInterval.Hour ? DateTime.Now : DateTime.Today;
                    var min = viewModel.BarItems.Min(i => i.Date);
                    // Keeps the minimum at or below the maximum; items dated tomorrow with a daily
                    // step give a minimum of today's midnight.
                    DateTimeAxis.Minimum = min > DateTimeAxis.Maximum ? DateTimeAxis.Maximum : min;
                    Chart.IsVisible = true;
                    NotFoundText.IsVisible = false;
                }

                var listVisibility = viewModel.SettingsWidget.ListVisibility;
                ListView.IsVisible = listVisibility;
                // A hidden list lets the chart and text span both rows.
                Grid.SetRowSpan(NotFoundText, listVisibility ? 1 : 2);
                Grid.SetRowSpan(Chart, listVisibility ? 1 : 2);
            }
        }
    }
}

/*
 * Shows a chart once a bound ChartViewModel reports items. Setting the ViewModel property or
 * changing the binding context refreshes the chart right away. It then subscribes to the view
 * model's items-changed event, so later changes update the axis step and visibility the same way.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultChartTimeSince : ContentView
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            "ViewModel", typeof(BaseViewModel), typeof(DefaultChartTime), null, propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

        public DefaultChartTimeSince()
        {
            InitializeComponent();
        }

        public BaseViewModel ViewModel
        {
            get { return (BaseViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // When the binding context is cleared to null, no refresh or subscription happens.
            if (BindingContext != null) { UpdateViewModel(); }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ViewModelProperty.PropertyName) { UpdateViewModel(); }
        }

        private void UpdateViewModel()
        {
            if (ViewModel is ChartViewModel viewModel)
            {
                // Applies the current items immediately instead of waiting for the next event.
                OnItemsChangedAction();

                // Removing the handler before adding it keeps a single subscription, even though
                // both binding-context and property changes call this method.
                viewModel.OnChartItemsChanged -= OnItemsChangedAction;
                viewModel.OnChartItemsChanged += OnItemsChangedAction;
            }
        }

        private void OnItemsChangedAction()
        {
            // With zero items, or a view model that is not a ChartViewModel, nothing changes. This
            // method only ever shows the chart and never hides it again.
            if (ViewModel is ChartViewModel viewModel && viewModel.GetCount() > 0)
            {
                NumericalAxis.MajorStep = viewModel.NumericalAxisSteps;
                Chart.IsVisible = true;
                NotFoundText.IsVisible = false;
            }
        }
    }
}

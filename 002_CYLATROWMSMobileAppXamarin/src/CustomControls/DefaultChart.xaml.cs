/*
 * A chart view that becomes visible once its ViewModel, when it is a ChartViewModel, holds at
 * least one item. A new binding context or a new ViewModel value re-runs UpdateViewModel, which
 * refreshes the chart at once and subscribes to the view model's item-change event.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DefaultChart : ContentView
{
    // ReSharper disable once MemberCanBePrivate.Global
    public BaseViewModel ViewModel
    {
        get => (BaseViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
        propertyName: "ViewModel",
        returnType: typeof(BaseViewModel),
        declaringType: typeof(DefaultChart),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public DefaultChart() => InitializeComponent();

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

        if (propertyName == DefaultChart.ViewModelProperty.PropertyName)
        {
            UpdateViewModel();
        }
    }

    private void UpdateViewModel()
    {
        if ((ViewModel as ChartViewModel) is { } viewModel)
        {
            // Refreshing immediately shows items the view model already holds without waiting for
            // the next change event.
            OnItemsChangedAction();
            // Removing before adding keeps repeated updates on the same view model from attaching
            // the handler twice.
            viewModel.OnChartItemsChanged -= OnItemsChangedAction;
            viewModel.OnChartItemsChanged += OnItemsChangedAction;
        }
    }

    private void OnItemsChangedAction()
    {
        // With zero items, or a view model of another type, nothing changes.
        if ((ViewModel as ChartViewModel) is { } viewModel &&
            viewModel.GetCount() > 0)
        {
            NumericalAxis.MajorStep = viewModel.NumericalAxisSteps;
            Chart.IsVisible = true;
            NotFoundText.IsVisible = false;
        }
    }
}

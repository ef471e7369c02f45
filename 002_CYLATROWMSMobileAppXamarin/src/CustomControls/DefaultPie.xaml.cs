/*
 * Shows a pie chart in place of a not-found label once a ChartViewModel reports items. The view
 * model comes in through the ViewModel bindable property. Each change of that property, and each
 * non-null BindingContext, runs UpdateViewModel. UpdateViewModel checks the current count at once
 * and subscribes to OnChartItemsChanged, so later changes are checked too. The code only ever
 * shows the chart and hides the label, never the reverse.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DefaultPie : ContentView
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
        declaringType: typeof(DefaultPie),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public DefaultPie() => InitializeComponent();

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

        if (propertyName == DefaultPie.ViewModelProperty.PropertyName)
        {
            UpdateViewModel();
        }
    }

    private void UpdateViewModel()
    {
        // A null view model, or one that is not a ChartViewModel, does nothing.
        if ((ViewModel as ChartViewModel) is { } viewModel)
        {
            // The count is checked before subscribing, so items loaded before the binding still
            // show the chart.
            OnItemsChangedAction();
            // Removing before adding keeps one handler on this view model.
            viewModel.OnChartItemsChanged -= OnItemsChangedAction;
            viewModel.OnChartItemsChanged += OnItemsChangedAction;
        }
    }

    private void OnItemsChangedAction()
    {
        // As in DefaultChart: once there are items the pie replaces the not-found label.
        if ((ViewModel as ChartViewModel) is { } viewModel &&
            viewModel.GetCount() > 0)
        {
            Chart.IsVisible = true;
            NotFoundText.IsVisible = false;
        }
    }
}

// Stand-in for the chart series of Telerik.XamarinForms.Chart (Telerik UI for Xamarin): each keeps
// its bound items and the names of the item properties it plots. No rendering.
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string ValueBinding { get; set; }

        public bool ShowLabels { get; set; }
    }

    public abstract class CartesianSeries : ChartSeries
    {
        public string CategoryBinding { get; set; }
    }

    public class BarSeries : CartesianSeries
    {
    }

    public class AreaSeries : CartesianSeries
    {
    }

    public class PieSeries : ChartSeries
    {
        public string LabelBinding { get; set; }
    }
}

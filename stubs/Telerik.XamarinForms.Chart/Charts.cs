// Stand-in for RadCartesianChart and RadPieChart of Telerik.XamarinForms.Chart (Telerik UI for
// Xamarin): views that hold their axes and series. No rendering.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
    public class RadCartesianChart : View
    {
        public CartesianAxis HorizontalAxis { get; set; }

        public CartesianAxis VerticalAxis { get; set; }

        public ObservableCollection<CartesianSeries> Series { get; } = new ObservableCollection<CartesianSeries>();
    }

    public class RadPieChart : View
    {
        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();
    }
}

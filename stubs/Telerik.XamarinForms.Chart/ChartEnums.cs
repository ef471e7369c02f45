// Stand-in for the axis enums of Telerik.XamarinForms.Chart (Telerik UI for Xamarin): only the
// values the app uses. TimeInterval holds the numbers of the core's Model.Dashboard.TimeInterval,
// which mirrors it.
namespace Telerik.XamarinForms.Chart
{
    public enum TimeInterval
    {
        Month = 3,
        Week = 4,
        Day = 5,
        Hour = 6,
    }

    public enum AxisLabelFitMode
    {
        None,
        MultiLine,
        Rotate
    }

    public enum AxisPlotMode
    {
        BetweenTicks,
        OnTicks
    }
}

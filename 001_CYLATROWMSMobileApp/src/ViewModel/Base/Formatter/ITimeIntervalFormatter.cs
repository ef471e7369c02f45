using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for TimeInterval values.
    /// </summary>
    public interface ITimeIntervalFormatter : IEnumFormatter<TimeInterval>
    {
    }
}

using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// Display text for WidgetType values.
    /// </summary>
    public interface IWidgetTypeFormatter : IEnumFormatter<WidgetType>
    {
    }
}

/*
 * Dashboard widget chart kinds, with Pie as 0 and Bar as 1.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public enum WidgetType
    {
        Pie = 0,
        Bar = 1,
    }
}

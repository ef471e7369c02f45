/*
 * List request for DatetimeDataPreview items, set by an int Interval and a TimeInterval Steps, the
 * same pair IServiceDatetimeDataListRequest carries.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IDatetimeDataPreviewServiceListRequest : IServiceListRequest<DatetimeDataPreview>
    {
        int Interval { get; set; }
        TimeInterval Steps { get; set; }
    }
}

/*
 * Object request for one DatetimeDataList, taking the same Interval and Steps pair as
 * IDatetimeDataPreviewServiceListRequest.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    public interface IServiceDatetimeDataListRequest : IServiceObjectRequest<DatetimeDataList>
    {
        int Interval { get; set; }
        TimeInterval Steps { get; set; }
    }
}

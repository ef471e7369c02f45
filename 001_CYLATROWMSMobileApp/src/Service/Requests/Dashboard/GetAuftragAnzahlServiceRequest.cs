/*
 * Requests order counts from the dashboard service. Interval and Steps are passed to
 * GetAuftragAnzahl unchanged, without range checks, so a zero or negative Interval reaches the
 * service as set.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Loads the number of orders for Interval periods of one Steps unit each.
    /// </summary>
    public class GetAuftragAnzahlServiceRequest : ServiceObjectRequest<DatetimeDataList>, IGetAuftragAnzahlServiceRequest
    {
        public GetAuftragAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int Interval { get; set; }

        public TimeInterval Steps { get; set; }

        /// <summary>
        /// ?. returns null rather than a task when no dashboard service resolves.
        /// </summary>
        protected override Task<DatetimeDataList> FetchObject() =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetAuftragAnzahl(CancellationTokenSource.Token, Interval, Steps);
    }
}

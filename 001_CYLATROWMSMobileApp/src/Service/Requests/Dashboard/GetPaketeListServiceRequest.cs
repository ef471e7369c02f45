using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Paged list of the packages of the last Interval periods; ten per page, and each page is
    /// appended to the list.
    /// </summary>
    public class GetPaketeListServiceRequest : ServiceListRequest<DatetimeDataPreview>, IGetPaketeListServiceRequest
    {
        public GetPaketeListServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 10;
        }

        public int Interval { get; set; }

        public TimeInterval Steps { get; set; }

        protected override Task<List<DatetimeDataPreview>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetPaketeList(CancellationTokenSource.Token, Interval, Steps, offset, limit);
    }
}

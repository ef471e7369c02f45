using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Loads the number of shipping boxes per status in one call; paging arguments are ignored.
    /// </summary>
    public class GetVersandboxenAnzahlServiceRequest : ServiceListRequest<CategoryData<BoxPlatzStatus>>, IGetVersandboxenAnzahlServiceRequest
    {
        public GetVersandboxenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<List<CategoryData<BoxPlatzStatus>>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetVersandboxenAnzahl(CancellationTokenSource.Token);
    }
}

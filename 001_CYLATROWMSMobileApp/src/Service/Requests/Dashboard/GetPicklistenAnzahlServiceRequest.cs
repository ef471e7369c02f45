using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Loads the number of pick lists per status in one call; paging arguments are ignored.
    /// </summary>
    public class GetPicklistenAnzahlServiceRequest : ServiceListRequest<CategoryData<PicklistenStatus>>, IGetPicklistenAnzahlServiceRequest
    {
        public GetPicklistenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<List<CategoryData<PicklistenStatus>>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetPicklistenAnzahl(CancellationTokenSource.Token);
    }
}

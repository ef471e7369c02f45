/*
 * Asks the dashboard service for the number of picking trolleys per status in a single call,
 * passing only this request's cancellation token.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Dashboard
{
    /// <summary>
    /// Loads the number of picking trolleys per status in one call; paging arguments are ignored.
    /// </summary>
    public class GetPickwagenAnzahlServiceRequest : ServiceListRequest<CategoryData<KommissionierwagenStatus>>, IGetPickwagenAnzahlServiceRequest
    {
        /// <summary>
        /// Unlike the paged dashboard requests, this sets neither IsAppendEnabled nor Limit, so
        /// both keep whatever the base class gives them.
        /// </summary>
        public GetPickwagenAnzahlServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// If GetInstanceOrNull returns null, the ?. makes this return a null Task instead of
        /// calling the service.
        /// </summary>
        protected override Task<List<CategoryData<KommissionierwagenStatus>>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IDashboardService>()?.GetPickwagenAnzahl(CancellationTokenSource.Token);
    }
}

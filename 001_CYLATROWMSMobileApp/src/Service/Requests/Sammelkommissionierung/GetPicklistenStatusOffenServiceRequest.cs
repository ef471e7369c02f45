/*
 * Fetches the open picklists from the picklist service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public class GetPicklistenStatusOffenServiceRequest : ServiceListRequest<Pickliste>, IGetPicklistenStatusOffenServiceRequest
    {
        public GetPicklistenStatusOffenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Offset and limit are dropped, so every refresh asks for the full set of open picklists.
        /// With no service instance, the method returns null rather than a task.
        /// </summary>
        protected override Task<List<Pickliste>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IPicklisteService>()?.GetPicklistenStatusOffen(CancellationTokenSource.Token);
    }
}

/*
 * Fetches the list of Inventuren from IInventurService.GetInventuren. The request has no
 * parameters, and offset and limit are not forwarded, so each fetch asks for the full list; a null
 * service lookup gives a null task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class GetInventurenServiceRequest : ServiceListRequest<Model.Inventur.Inventur>, IGetInventurenServiceRequest
    {
        public GetInventurenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<List<Model.Inventur.Inventur>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.GetInventuren(CancellationTokenSource.Token);
        }
    }
}

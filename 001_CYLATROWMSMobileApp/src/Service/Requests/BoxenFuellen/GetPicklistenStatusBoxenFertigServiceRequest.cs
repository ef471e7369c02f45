using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    /// <summary>
    /// Loads all pick lists with boxes to fill in one call; paging arguments are ignored.
    /// </summary>
    public class GetPicklistenStatusBoxenFertigServiceRequest : ServiceListRequest<Pickliste>, IGetPicklistenStatusBoxenFertigServiceRequest
    {
        public GetPicklistenStatusBoxenFertigServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<List<Pickliste>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IPicklisteService>()?.GetPicklistenStatusBoxenFertig(CancellationTokenSource.Token);
    }
}

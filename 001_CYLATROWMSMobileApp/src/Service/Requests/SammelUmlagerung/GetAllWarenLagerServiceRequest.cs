/*
 * Loads all warehouses offered for transfer as one list from the warehouse service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung
{
    public class GetAllWarenLagerServiceRequest : ServiceListRequest<UmlagerungsWarenLager>, IGetAllWarenLagerServiceRequest
    {
        public GetAllWarenLagerServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The paging arguments are not forwarded, so the whole list comes back at once. A null
        /// service lookup makes the method return null.
        /// </summary>
        protected override Task<List<UmlagerungsWarenLager>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IWarenLagerService>()?.GetAllWarenLager(CancellationTokenSource.Token);
    }
}

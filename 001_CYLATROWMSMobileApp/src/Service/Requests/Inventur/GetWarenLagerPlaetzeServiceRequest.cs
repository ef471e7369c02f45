/*
 * Loads the storage places belonging to one Inventur, in pages, from
 * ILagerPlatzService.GetAllWarenLagerPlatzByInventur.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class GetWarenLagerPlaetzeServiceRequest : ServiceListRequest<WarenLagerPlatzInventur>, IGetWarenLagerPlaetzeServiceRequest
    {
        public GetWarenLagerPlaetzeServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // Append mode is on with Limit 5. FetchList forwards its offset and limit together
            // with the current InventurId, so InventurId must be set before the first page and
            // kept unchanged for later pages, or pages of different Inventuren would be mixed.
            IsAppendEnabled = true;
            Limit = 5;
        }

        public int InventurId { get; set; }

        protected override Task<List<WarenLagerPlatzInventur>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                   .GetInstanceOrNull<ILagerPlatzService>()?
                   .GetAllWarenLagerPlatzByInventur(CancellationTokenSource.Token, InventurId, offset, limit);
        }
    }
}

/*
 * Loads info on all boxes at one place, keyed by PlatzId, from
 * IBoxPlatzService.GetBoxenInfoForLagerPlatz.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class GetBoxenInfoForLagerPlatzServiceRequest : ServiceListRequest<BoxPlatzAllInfo>, IGetBoxenInfoForLagerPlatzServiceRequest
    {
        public GetBoxenInfoForLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PlatzId { get; set; }

        /// <summary>
        /// offset and limit are not forwarded, so each fetch returns the full box list for PlatzId;
        /// a null service lookup gives a null task.
        /// </summary>
        protected override Task<List<BoxPlatzAllInfo>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IBoxPlatzService>()?.GetBoxenInfoForLagerPlatz(CancellationTokenSource.Token, PlatzId);
        }
    }
}

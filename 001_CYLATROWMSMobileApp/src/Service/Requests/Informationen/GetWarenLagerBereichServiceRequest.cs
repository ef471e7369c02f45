/*
 * Fetches every storage area from IWarenLagerBereichService.GetAllLagerBereiche. The request has
 * no filter properties.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class GetWarenLagerBereichServiceRequest : ServiceListRequest<WarenLagerBereich>,
                                                      IGetWarenLagerBereichServiceRequest
    {
        public GetWarenLagerBereichServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// offset and limit are not passed on, so one call returns the full list. A null service
        /// lookup gives a null task via ?.
        /// </summary>
        protected override Task<List<WarenLagerBereich>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                   .GetInstanceOrNull<IWarenLagerBereichService>()?
                   .GetAllLagerBereiche(CancellationTokenSource.Token);
        }
    }
}

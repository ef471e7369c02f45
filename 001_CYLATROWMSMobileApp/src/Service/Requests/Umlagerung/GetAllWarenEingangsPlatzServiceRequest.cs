/*
 * Loads all goods-receipt storage places with their quantities from the storage place service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class GetAllWarenEingangsPlatzServiceRequest : ServiceListRequest<WarenLagerPlatzWithMenge>, IGetAllWarenEingangsPlatzServiceRequest
    {
        public GetAllWarenEingangsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// As with the transfer places, there is no ?. after GetInstance, so a null instance throws
        /// NullReferenceException. The whole list is returned regardless of offset and limit.
        /// </summary>
        protected override Task<List<WarenLagerPlatzWithMenge>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstance<ILagerPlatzService>().GetAllWarenEingangsPlatz(CancellationTokenSource.Token);
    }
}

/*
 * Loads all transfer storage places with their quantities from the storage place service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung
{
    public class GetAllUmlagerungsPlatzServiceRequest : ServiceListRequest<WarenLagerPlatzWithMenge>, IGetAllUmlagerungsPlatzServiceRequest
    {
        public GetAllUmlagerungsPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// GetInstance is used with no null-conditional, so a null instance would raise
        /// NullReferenceException here instead of yielding a null task. Offset and limit are
        /// ignored.
        /// </summary>
        protected override Task<List<WarenLagerPlatzWithMenge>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstance<ILagerPlatzService>().GetAllUmlagerungsPlatz(CancellationTokenSource.Token);
    }
}

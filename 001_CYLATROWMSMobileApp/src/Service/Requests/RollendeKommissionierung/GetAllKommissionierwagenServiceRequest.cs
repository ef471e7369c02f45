/*
 * Loads every picking cart from the storage place service as one list.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public class GetAllKommissionierwagenServiceRequest : ServiceListRequest<Kommissionierwagen>, IGetAllKommissionierwagenServiceRequest
    {
        public GetAllKommissionierwagenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The offset and limit arguments are ignored, so each fetch returns the complete list in a
        /// single call. With no service instance, the null-conditional yields a null task.
        /// </summary>
        protected override Task<List<Kommissionierwagen>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<ILagerPlatzService>()?.GetAllKommissionierwagen(CancellationTokenSource.Token);
    }
}

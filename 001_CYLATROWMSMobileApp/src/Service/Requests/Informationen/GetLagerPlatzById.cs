/*
 * Loads all info for one storage place: FetchObject passes LagerPlatzId and the request's
 * cancellation token to ILagerPlatzService.GetLagerPlatzById. The id is read only when the fetch
 * runs, so it can be set at any point before then.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class GetLagerPlatzById : ServiceObjectRequest<WarenLagerPlatzAllInfo>, IGetLagerPlatzById
    {
        public GetLagerPlatzById(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int LagerPlatzId { get; set; }

        protected override Task<WarenLagerPlatzAllInfo> FetchObject()
        {
            return ServiceProvider.GetInstance<ILagerPlatzService>().GetLagerPlatzById(
                CancellationTokenSource.Token, LagerPlatzId);
        }
    }
}

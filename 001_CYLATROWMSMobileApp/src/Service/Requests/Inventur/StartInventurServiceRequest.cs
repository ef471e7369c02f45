/*
 * Starts the Inventur in InventurId through IInventurService.StartInventur and returns the
 * InventurDaten from the service. The id is read at fetch time, so it must be set before the
 * request runs.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class StartInventurServiceRequest : ServiceObjectRequest<InventurDaten>, IStartInventurServiceRequest
    {
        public StartInventurServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public int InventurId { get; set; }

        protected override Task<InventurDaten> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.StartInventur(CancellationTokenSource.Token, InventurId);
        }
    }
}

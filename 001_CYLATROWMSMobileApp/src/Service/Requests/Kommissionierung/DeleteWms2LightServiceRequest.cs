/*
 * Calls IPicklisteService.DeleteWms2Light for the pick list in PicklisteId, passing the request's
 * cancellation token. No result is returned, and a null service lookup yields a null task.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public class DeleteWms2LightServiceRequest : ServiceRequest, IDeleteWms2LightServiceRequest
    {
        public DeleteWms2LightServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int PicklisteId { get; set; }

        protected override Task FetchData()
        {
            return ServiceProvider.GetInstanceOrNull<IPicklisteService>()?.DeleteWms2Light(CancellationTokenSource.Token, PicklisteId);
        }
    }
}

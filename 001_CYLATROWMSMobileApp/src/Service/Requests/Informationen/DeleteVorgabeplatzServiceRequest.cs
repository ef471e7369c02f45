/*
 * Deletes the Vorgabe of the article in ArtikelId through IVorgabeplatzService.DeleteVorgabeplatz,
 * passing the request's cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class DeleteVorgabeplatzServiceRequest : ServiceRequest, IDeleteVorgabeplatzServiceRequest
    {
        public DeleteVorgabeplatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int ArtikelId { get; set; }
        
        /// <summary>
        /// When GetInstanceOrNull yields null, the null-conditional makes FetchData return null
        /// rather than a task.
        /// </summary>
        protected override Task FetchData()
        {
            return ServiceProvider
                   .GetInstanceOrNull<IVorgabeplatzService>()?
                   .DeleteVorgabeplatz(CancellationTokenSource.Token, ArtikelId);
        }
    }
}

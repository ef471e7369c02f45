/*
 * Marks an Inventur as counted: FetchObject sends InventurId to
 * IInventurService.SetInventurGezaehlt and yields the returned Inventur. If GetInstanceOrNull
 * yields null, the ?. returns a null task.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public class SetInventurGezaehltServiceRequest : ServiceObjectRequest<Model.Inventur.Inventur>, ISetInventurGezaehltServiceRequest
    {
        public SetInventurGezaehltServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int InventurId { get; set; }
        
        protected override Task<Model.Inventur.Inventur> FetchObject()
        {
            return ServiceProvider.GetInstanceOrNull<IInventurService>()?.SetInventurGezaehlt(CancellationTokenSource.Token, InventurId);
        }
    }
}

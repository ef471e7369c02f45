/*
 * Object request keyed by InventurId whose result is the fully qualified Model Inventur type, as
 * in IGetInventurServiceRequest.
 */
namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface ISetInventurGezaehltServiceRequest : IServiceObjectRequest<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur>
    {
        int InventurId { get; set; }
    }
}

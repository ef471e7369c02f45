/*
 * Object request for one Inventur by InventurId; the model type is fully qualified because the
 * simple name Inventur would bind to the enclosing namespace.
 */
using CYLATRO.WMS.MobileApp.Model.Inventur;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IGetInventurServiceRequest : IServiceObjectRequest<CYLATRO.WMS.MobileApp.Model.Inventur.Inventur>
    {
        int InventurId { get; set; }
    }
}

/*
 * Object request returning InventurDaten, keyed only by InventurId.
 */
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface IStartInventurServiceRequest : IServiceObjectRequest<InventurDaten>
    {
        int InventurId { get; set; }
    }
}

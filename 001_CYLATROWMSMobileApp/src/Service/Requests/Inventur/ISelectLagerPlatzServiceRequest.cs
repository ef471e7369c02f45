/*
 * Object request returning InventurDaten that names a place by its LagerPlatzName string within
 * InventurId.
 */
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur
{
    public interface ISelectLagerPlatzServiceRequest : IServiceObjectRequest<InventurDaten>
    {
        int InventurId { get; set; }
        string LagerPlatzName { get; set; }
    }
}

/*
 * Object request returning PickDaten that names two boxes, FirstBoxId and SecondBoxId, within
 * PicklistenId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IBoxenTauschenServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int PicklistenId { get; set; }
        int FirstBoxId { get; set; }
        int SecondBoxId { get; set; }
    }
}

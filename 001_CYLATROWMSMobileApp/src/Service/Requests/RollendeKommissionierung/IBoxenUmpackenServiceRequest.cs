/*
 * Object request returning PickDaten that names a SourceBoxId and a TargetBoxId, scoped by
 * KommissionierwagenId rather than by a PicklistenId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IBoxenUmpackenServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int KommissionierwagenId { get; set; }
        int SourceBoxId { get; set; }
        int TargetBoxId { get; set; }
    }
}

/*
 * Object request returning PickDaten from a PicklistenVorlageId; the RollendeKommissionierung and
 * Sammelkommissionierung interfaces of the same name extend it.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface ICreatePicklisteServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int PicklistenVorlageId { get; set; }
    }
}

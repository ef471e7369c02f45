/*
 * Object request returning PickDaten, keyed only by the int KommissionierwagenId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface IStartPicklisteServiceRequest : IServiceObjectRequest<PickDaten>
    {
        int KommissionierwagenId { get; set; }
    }
}

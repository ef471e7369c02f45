/*
 * Object request for a PicklistenVorlage keyed by PicklistenVorlageId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    public interface IGetPicklistenVorlagenAnzahlServiceRequest : IServiceObjectRequest<PicklistenVorlage>
    {
        int PicklistenVorlageId { get; set; }
    }
}

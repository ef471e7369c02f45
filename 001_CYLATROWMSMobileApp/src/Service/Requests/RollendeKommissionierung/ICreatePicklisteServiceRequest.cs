/*
 * Extends the Kommissionierung ICreatePicklisteServiceRequest, so it inherits PicklistenVorlageId
 * and the PickDaten result, and adds KommissionierwagenId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    public interface ICreatePicklisteServiceRequest : CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.ICreatePicklisteServiceRequest
    {
        int KommissionierwagenId { get; set; }
    }
}

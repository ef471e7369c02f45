/*
 * Extends the Kommissionierung ICreatePicklisteServiceRequest, inheriting PicklistenVorlageId and
 * the PickDaten result, and adds AuftragId.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface ICreatePicklisteServiceRequest : Kommissionierung.ICreatePicklisteServiceRequest
    {
        int AuftragId { get; set; }
    }
}

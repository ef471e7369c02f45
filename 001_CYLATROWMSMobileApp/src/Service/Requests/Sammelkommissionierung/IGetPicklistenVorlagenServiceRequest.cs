/*
 * Extends the Kommissionierung interface of the same name and adds a BestellNummer string to
 * whatever that interface already declares.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    public interface IGetPicklistenVorlagenServiceRequest : CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPicklistenVorlagenServiceRequest
    {
        string BestellNummer { get; set; }
    }
}

namespace CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung
{
    /// <summary>
    /// Pick list templates for rolling picking.
    /// </summary>
    public interface IGetPicklistenVorlagenServiceRequest : Kommissionierung.IGetPicklistenVorlagenServiceRequest
    {
    }
}

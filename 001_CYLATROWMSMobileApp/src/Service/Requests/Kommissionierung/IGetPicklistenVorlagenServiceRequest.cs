using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung
{
    /// <summary>
    /// Lists the pick list templates.
    /// </summary>
    public interface IGetPicklistenVorlagenServiceRequest : IServiceListRequest<PicklistenVorlage>
    {
    }
}

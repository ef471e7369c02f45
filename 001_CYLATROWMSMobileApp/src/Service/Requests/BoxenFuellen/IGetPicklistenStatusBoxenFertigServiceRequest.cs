using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen
{
    /// <summary>
    /// Lists the picked pick lists that have boxes to fill.
    /// </summary>
    public interface IGetPicklistenStatusBoxenFertigServiceRequest : IServiceListRequest<Pickliste>
    {
    }
}

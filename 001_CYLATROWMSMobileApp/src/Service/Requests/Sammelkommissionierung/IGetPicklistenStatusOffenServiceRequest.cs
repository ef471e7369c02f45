using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung
{
    /// <summary>
    /// Lists the open pick lists.
    /// </summary>
    public interface IGetPicklistenStatusOffenServiceRequest : IServiceListRequest<Pickliste>
    {
    }
}

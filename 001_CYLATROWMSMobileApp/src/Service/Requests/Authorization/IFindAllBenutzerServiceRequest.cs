using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Lists all users, for choosing a login name.
    /// </summary>
    public interface IFindAllBenutzerServiceRequest : IServiceListRequest<Benutzer>
    {
    }
}

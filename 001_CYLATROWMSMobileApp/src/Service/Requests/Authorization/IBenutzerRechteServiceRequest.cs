using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Lists the permissions of the logged-in user.
    /// </summary>
    public interface IBenutzerRechteServiceRequest : IServiceListRequest<Berechtigung>
    {
    }
}

using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Checks the stored token; success returns the session info.
    /// </summary>
    public interface IAuthorizationByTokenServiceRequest : IServiceObjectRequest<SessionInfo>
    {
    }
}

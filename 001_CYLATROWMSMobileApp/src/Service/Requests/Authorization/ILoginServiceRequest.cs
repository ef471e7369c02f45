/*
 * Object request taking Username and Passwort and returning a SessionInfo in Result.
 */
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public interface ILoginServiceRequest : IServiceObjectRequest<SessionInfo>
    {
        string Username { get; set; }
        string Passwort { get; set; }
    }
}

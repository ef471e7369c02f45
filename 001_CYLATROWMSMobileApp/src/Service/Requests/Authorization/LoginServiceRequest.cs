/*
 * Passes Username and Passwort to the user service's Login, neither trimmed nor checked, together
 * with the request's cancellation token. The returned SessionInfo becomes the request's object.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Logs in with Username and Passwort and returns the new session.
    /// </summary>
    public class LoginServiceRequest : ServiceObjectRequest<SessionInfo>, ILoginServiceRequest
    {
        public LoginServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public string Username { get; set; }

        public string Passwort { get; set; }

        protected override Task<SessionInfo> FetchObject()
        {
            // Both properties are read only when this runs, so they must be set before the request
            // starts. ?. returns null if no user service resolves.
            return ServiceProvider
                   .GetInstanceOrNull<IUserService>()?
                   .Login(CancellationTokenSource.Token, Username, Passwort);
        }
    }
}

/*
 * Calls Logout on the user service with the request's cancellation token and yields its bool as
 * the result. No session data is passed from here.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Ends the current session on the server.
    /// </summary>
    public class LogoutServiceRequest : ServiceObjectRequest<bool>, ILogoutServiceRequest
    {
        public LogoutServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<bool> FetchObject()
        {
            // ?. gives null instead of a task if no user service resolves.
            return ServiceProvider
                   .GetInstanceOrNull<IUserService>()?
                   .Logout(CancellationTokenSource.Token);
        }
    }
}

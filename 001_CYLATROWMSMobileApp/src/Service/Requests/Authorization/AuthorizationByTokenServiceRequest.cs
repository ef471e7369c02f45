/*
 * Takes no inputs: FetchObject calls Authorized on the user service with only the request's
 * cancellation token, and the SessionInfo it yields becomes the request's object.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    public class AuthorizationByTokenServiceRequest : ServiceObjectRequest<SessionInfo>, IAuthorizationByTokenServiceRequest
    {
        public AuthorizationByTokenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<SessionInfo> FetchObject()
        {
            // ?. yields null instead of a task when no user service is resolved.
            return ServiceProvider
                   .GetInstanceOrNull<IUserService>()?
                   .Authorized(CancellationTokenSource.Token);
        }
    }
}

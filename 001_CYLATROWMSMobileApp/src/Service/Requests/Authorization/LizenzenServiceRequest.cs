/*
 * Fetches ClientLizenzen with one GetLizenzen call on the licence service. It takes no parameters
 * besides the request's cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lizenz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Loads the client licences from the server.
    /// </summary>
    public class LizenzenServiceRequest : ServiceObjectRequest<ClientLizenzen>, ILizenzenServiceRequest
    {
        public LizenzenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// With no licence service resolved, the null-conditional call returns null rather than a
        /// task.
        /// </summary>
        protected override Task<ClientLizenzen> FetchObject() =>
            ServiceProvider.GetInstanceOrNull<ILizenzService>()?.GetLizenzen(CancellationTokenSource.Token);
    }
}

/*
 * Reads ClientWarenLagerOptions through the warehouse service's GetOptionen, passing nothing but
 * the request's cancellation token.
 */
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Loads the warehouse options configured for the client.
    /// </summary>
    public class OptionenServiceRequest : ServiceObjectRequest<ClientWarenLagerOptions>, IOptionenServiceRequest
    {
        public OptionenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// If the warehouse service cannot be resolved, the null-conditional call returns null
        /// rather than a task.
        /// </summary>
        protected override Task<ClientWarenLagerOptions> FetchObject() =>
            ServiceProvider.GetInstanceOrNull<IWarenLagerService>()?.GetOptionen(CancellationTokenSource.Token);
    }
}

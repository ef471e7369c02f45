/*
 * Fetches the client licences from the lizenzen route as a single ClientLizenzen object.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lizenz;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// Service to read the client licences
    /// </summary>
    public class LizenzService : RestClientService, ILizenzService
    {
        /// <summary>
        /// Passes the service provider on to RestClientService like the other providers; the class
        /// keeps no state of its own.
        /// </summary>
        public LizenzService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public Task<ClientLizenzen> GetLizenzen(CancellationToken cancellationToken)
            => GetObject<ClientLizenzen, MobileMdeLizenzDto>(cancellationToken, "lizenzen");
    }
}

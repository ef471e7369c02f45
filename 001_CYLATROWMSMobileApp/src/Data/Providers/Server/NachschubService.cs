/*
 * Reads one Nachschubliste from the server, selected by a MobileNachschublisteType.
 */
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// Service to read Nachschublisten
    /// </summary>
    public class NachschubService : RestClientService, INachschubService
    {
        /// <inheritdoc />
        public NachschubService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc />
        public Task<Nachschubliste> GetNachschublisteMenge(CancellationToken cancellationToken, MobileNachschublisteType type)
        {
            // The enum is cast to int, so the route carries its numeric value, e.g. a member with
            // value 2 gives nachschubliste/2. A value outside the defined members is still sent
            // unchanged.
            var url = $"nachschubliste/{(int)type}";
            return GetObject<Nachschubliste, MobileNachschublisteDto>(cancellationToken, url);
        }
    }
}

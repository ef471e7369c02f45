/*
 * Queries suppliers from the server, either all of them page by page or only those with an open
 * order for the given article numbers.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// API provider for lieferant services
    /// </summary>
    public class LieferantService : RestClientService, ILieferantService
    {
        /// <inheritdoc />
        public LieferantService(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <inheritdoc />
        public Task<List<Lieferant>> FindLieferantMitOffenerBestellung(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern)
        {
            // Joining with this separator repeats the parameter for each item, e.g. A and B give
            // artikelEANs=A&artikelEANs=B. An empty array leaves a single empty artikelEANs value.
            string artikelEans = string.Join("&artikelEANs=", artikelNummern);
            string url = $"lieferant/artikel?artikelEANs={artikelEans}&start={start}&length={length}";
            return GetList<Lieferant, MobileLieferantDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<List<Lieferant>> GetLieferanten(CancellationToken cancellationToken, int start = 0, int length = 10)
        {
            // Paging defaults to start 0 and length 10.
            string url = $"lieferant?start={start}&length={length}";
            return GetList<Lieferant, MobileLieferantDto>(cancellationToken, url);
        }
    }
}

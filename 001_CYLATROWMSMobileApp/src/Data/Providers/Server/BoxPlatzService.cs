/*
 * Queries box locations over REST. Single boxes come back through GetObject by box id or name, and
 * lists come through GetList by lagerplatz id or artikel id. Each call pairs a model type with a
 * Mobile-prefixed type argument.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.BoxPlatz;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class BoxPlatzService : RestClientService, IBoxPlatzService
    {
        public BoxPlatzService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<BoxPlatzAllInfo>?> GetBoxenInfoForLagerPlatz(CancellationToken cancellationToken, int platzId)
        {
            // The trailing slash after platzId is part of the requested path.
            string path = $"boxplatz/lagerplatz/{platzId}/";
            return GetList<BoxPlatzAllInfo, MobileBoxPlatzAllInfoDto>(cancellationToken, path);
        }

        public Task<BoxPlatzAllInfo?> FindBoxById(CancellationToken cancellationToken, int boxId)
        {
            string path = $"boxplatz/{boxId}";
            // Returns the same BoxPlatzAllInfo model type the lagerplatz listing returns, so
            // results from either call can be handled alike.
            return GetObject<BoxPlatzAllInfo, MobileBoxPlatzAllInfoDto>(cancellationToken, path);
        }

        /// <summary>
        /// A null name is replaced by an empty string before encoding, so the request is still
        /// sent, with an empty name parameter.
        /// </summary>
        public Task<BoxPlatz?> FindBoxByName(CancellationToken cancellationToken, string name)
        {
            // The name is URL encoded, so a name with '&', '#' or spaces does not alter the query.
            string path = $"boxplatz?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            return GetObject<BoxPlatz, MobileBoxPlatzDto>(cancellationToken, path);
        }

        public Task<List<BoxPlatzArtikel>?> FindBoxByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            string path = $"boxplatz/artikel/{artikelId}";
            return GetList<BoxPlatzArtikel, MobileBoxPlatzArtikelDto>(cancellationToken, path);
        }
    }
}

/*
 * Maps the stocktaking workflow onto server routes: listing and loading an Inventur, starting it,
 * selecting a storage place by name, saving counted articles for a place, and marking the Inventur
 * as counted. Reads go through the inherited GetList and GetObject, and writes go through
 * PostObject. Start, select and save all return InventurDaten, so each response can carry the
 * current state into the next call.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Inventur;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// API provider for inventur services
    /// </summary>
    public class InventurService : RestClientService, IInventurService
    {
        /// <inheritdoc />
        public InventurService(IServiceProvider serviceProvider) : base(serviceProvider) { }

        /// <inheritdoc />
        public Task<List<Inventur>> GetInventuren(CancellationToken cancellationToken)
        {
            string url = "inventur";
            return GetList<Inventur, MobileInventurDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<Inventur> GetInventurById(CancellationToken cancellationToken, int inventurId)
        {
            string url = $"inventur/{inventurId}";
            return GetObject<Inventur, MobileInventurDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<InventurDaten> StartInventur(CancellationToken cancellationToken, int inventurId)
        {
            string url = $"inventur/{inventurId}/start";
            // Starting is sent as a GET on the start route and answers with InventurDaten rather
            // than the Inventur itself.
            return GetObject<InventurDaten, MobileInventurDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<InventurDaten> SelectLagerPlatz(CancellationToken cancellationToken, int inventurId, string name)
        {
            // The name is URL encoded, so characters such as an ampersand, a
            // hash or a space in a storage place name do not change the query that is sent.
            string url = $"inventur/{inventurId}/selectLagerPlatz?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            return GetObject<InventurDaten, MobileInventurDatenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<InventurDaten> SaveArtikelForInventurAndLagerPlatz(CancellationToken cancellationToken, int inventurId, int platzId, bool done, List<ArtikelInventur> artikel)
        {
            // The flag is written as lowercase text, e.g. done set gives saveArtikel?done=true.
            string saveDone = done ? "true" : "false";
            string url = $"inventur/{inventurId}/warenlagerplatz/{platzId}/saveArtikel?done={saveDone}";
            // The four type arguments are the body model, its transfer-object list, the result
            // model and the result transfer object. The artikel list goes in the request body, and
            // the inventur and place ids travel in the path.
            return PostObject<List<ArtikelInventur>, List<MobileArtikelInventurDto>, InventurDaten, MobileInventurDatenDto>(cancellationToken, url, artikel);
        }

        /// <inheritdoc />
        public Task<Inventur> SetInventurGezaehlt(CancellationToken cancellationToken, int inventurId)
        {
            string url = $"inventur/{inventurId}/gezaehlt";
            // Posts with no body, only the id in the path, and expects the Inventur back.
            return PostObject<Inventur, MobileInventurDto>(cancellationToken, url);
        }
    }
}

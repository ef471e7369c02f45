/*
 * Wraps the server's warenlagerplatz routes: looking up a place by id or by name, with or without
 * stock, paged suggestions of empty or assigned places for an article, paged places per Inventur
 * or per article, picking carts, and the transfer and goods-in areas. Each method only composes a
 * relative URL and passes it to an inherited RestClientService helper together with a model type
 * and a transfer-object type. Names are URL encoded, with null sent as an empty value. The paged
 * calls default to start 0 and length 10.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Picklisten;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// Service to manage Warenlagerplätze
    /// </summary>
    public class LagerPlatzService : RestClientService, ILagerPlatzService
    {
        /// <inheritdoc />
        public LagerPlatzService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
        
        /// <inheritdoc />
        public Task<WarenLagerPlatzAllInfo> GetLagerPlatzById(CancellationToken cancellationToken, int lagerplatzId)
        {
            string url = $"warenlagerplatz/{lagerplatzId}";
            // Returns the richer WarenLagerPlatzAllInfo model, while the name lookups below return
            // WarenLagerPlatz.
            return GetObject<WarenLagerPlatzAllInfo, MobileWarenLagerPlatzAllInfoDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<WarenLagerPlatz> FindLagerPlatz(CancellationToken cancellationToken, string name, bool checkActive = true)
        {
            // The bool is interpolated directly, so the server receives True or False with a
            // capital letter. The name is URL encoded.
            string url = $"warenlagerplatz?name={System.Uri.EscapeDataString(name ?? string.Empty)}&checkActive={checkActive}";
            return GetObject<WarenLagerPlatz, MobileWarenLagerPlatzDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<WarenLagerPlatz> FindLagerPlatzMitBestand(CancellationToken cancellationToken, string name)
        {
            // Uses the bestand sub-route with the same encoded name but without a checkActive
            // parameter.
            string url = $"warenlagerplatz/bestand?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            return GetObject<WarenLagerPlatz, MobileWarenLagerPlatzDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<List<WarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatz(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            // Paging values are passed through unchanged, e.g. with the defaults artikel 12 gives
            // warenlagerplatz/empty/artikel/12?start=0&length=10. They are not validated here, so
            // whatever the caller passes is sent.
            string url = $"warenlagerplatz/empty/artikel/{artikelId}?start={start}&length={length}";
            return GetList<WarenLagerPlatzVorschlag, MobileWarenLagerPlatzVorschlagDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<List<WarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatz(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            // Same paging scheme as the empty-place query, on the assigned sub-route.
            string url = $"warenlagerplatz/assigned/artikel/{artikelId}?start={start}&length={length}";
            return GetList<WarenLagerPlatzVorschlag, MobileWarenLagerPlatzVorschlagDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<Kommissionierwagen> GetKommissionierwagenByName(CancellationToken cancellationToken, string name)
        {
            // The name is URL encoded, so reserved characters in a cart name do not alter the query.
            string url = $"warenlagerplatz/kommissionierwagen?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            // One cart is looked up by name on the kommissionierwagen route, and the same route
            // without a query lists all carts below.
            return GetObject<Kommissionierwagen, MobileKommissionierwagenDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<List<Kommissionierwagen>> GetAllKommissionierwagen(CancellationToken cancellationToken)
        {
            string url = $"warenlagerplatz/kommissionierwagen";
            return GetList<Kommissionierwagen, MobileKommissionierwagenDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventur(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 10)
        {
            // Pages through the places of one Inventur, e.g. start 20 and length 10 asks for the
            // third page of ten.
            string url = $"warenlagerplatz/inventur/{inventurId}?start={start}&length={length}";
            return GetList<WarenLagerPlatzInventur, MobileWarenLagerPlatzInventurDto>(cancellationToken, url);
        }

        /// <inheritdoc/>
        public Task<List<WarenLagerPlatzArtikel>> GetAllWarenLagerPlatzByArtikel(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            // Same paging for the places of a given article, returned as WarenLagerPlatzArtikel.
            string url = $"warenlagerplatz/artikel/{artikelId}?start={start}&length={length}";
            return GetList<WarenLagerPlatzArtikel, MobileWarenLagerPlatzArtikelDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatz(CancellationToken cancellationToken)
        {
            // The transfer-area list shares its route with the lookup by name below, which only
            // adds the name query.
            string url = $"warenlagerplatz/umlagerungsplatz";
            return GetList<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatz(CancellationToken cancellationToken, string name)
        {
            string url = $"warenlagerplatz/umlagerungsplatz?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            // The predicate compares each item's Name with the raw name, not the encoded one,
            // using ordinal, case-sensitive string equality. A null name therefore matches only
            // items whose Name is null, even though an empty value was sent.
            return GetObjectFromObjectOrList<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, url, l => l.Name == name);
        }

        /// <inheritdoc />
        public Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatz(CancellationToken cancellationToken)
        {
            string url = $"warenlagerplatz/wareneingang";
            return GetList<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, url);
        }

        /// <inheritdoc />
        public Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatz(CancellationToken cancellationToken, string name)
        {
            string url = $"warenlagerplatz/wareneingang?name={System.Uri.EscapeDataString(name ?? string.Empty)}";
            // Same lookup for the goods-in area, with the same predicate on the unencoded name.
            return GetObjectFromObjectOrList<WarenLagerPlatzWithMenge, MobileWarenLagerPlatzWithMengeDto>(cancellationToken, url, l => l.Name == name);
        }
    }
}

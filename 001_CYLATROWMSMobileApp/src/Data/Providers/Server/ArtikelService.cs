/*
 * Builds REST paths for article lookups and hands them to the inherited GetList and PostObject
 * helpers, each call pairing the model type it returns with a Mobile-prefixed type argument. Paged
 * lookups send start and length as query values, defaulting to 0 and 5. Where the search keyword
 * is optional, it is added only when it holds non-whitespace text. Lookups for warehoused,
 * per-location or replenishment items pass the fetched rows through a static grouping helper, and
 * return null instead when the fetch yields null. ChangeArtikelDetails is the only write, and it
 * posts to the same details path the read uses.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class ArtikelService : RestClientService, IArtikelService
    {
        public ArtikelService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// The storage value goes into the query as given, so a null or empty value still issues
        /// the request with an empty artikelSpeicher parameter.
        /// </summary>
        public Task<List<Artikel>> FindArtikelByArtikelSpeicher(CancellationToken cancellationToken,
            string artikelSpeicher)
        {
            string path = $"artikel?artikelSpeicher={artikelSpeicher}";
            return GetList<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, path);
        }

        /// <summary>
        /// The keyword is always sent here, even when empty, unlike the optional-keyword lookups
        /// below.
        /// </summary>
        public Task<List<Artikel>> FindArtikelBySearchKeyWord(CancellationToken cancellationToken,
            string searchKeyWord, int start = 0, int length = 5)
        {
            string path = $"artikel?searchKeyWord={searchKeyWord}&start={start}&length={length}";
            return GetList<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, path);
        }

        /// <summary>
        /// With bestellungId 42 and keyword "abc" the path is
        /// artikel/bestellung/42?searchKeyWord=abc&amp;start=0&amp;length=5, while a null, empty or
        /// whitespace keyword gives artikel/bestellung/42?start=0&amp;length=5.
        /// </summary>
        public Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            string path = $"artikel/bestellung/{bestellungId}";
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                path += $"?searchKeyWord={searchKeyWord}&start={start}&length={length}";
            }
            else
            {
                path += $"?start={start}&length={length}";
            }
            return GetList<ArtikelFromBestellung, MobileArtikelFromBestellungDto>(cancellationToken, path);
        }

        /// <summary>
        /// Builds the same query shape as FindAllOpenArtikelFromBestellung, but scoped by the
        /// lieferantId path segment instead of an order id.
        /// </summary>
        public Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            string path = $"artikel/bestellung/lieferant/{lieferantId}";
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                path += $"?searchKeyWord={searchKeyWord}&start={start}&length={length}";
            }
            else
            {
                path += $"?start={start}&length={length}";
            }
            return GetList<ArtikelFromBestellung, MobileArtikelFromBestellungDto>(cancellationToken, path);
        }

        public async Task<List<ArtikelMitEinlagerungen>?> FindAllWarehousedArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId, int start = 0,
            int length = 5)
        {

            // Paging applies to the raw warehoused rows the server returns, and grouping happens
            // afterwards on the client, so length counts rows rather than grouped entries.
            string path = $"artikel/bestellung/{bestellungId}/warehoused?start={start}&length={length}";
            List<ArtikelWarehoused>? artikelWarenLagerEinlagerungen = await GetList<ArtikelWarehoused, MobileArtikelWarehousedDto>(cancellationToken, path);
            // A null fetch result is passed on as null rather than grouped, so callers must check
            // for null as well as for an empty list.
            return artikelWarenLagerEinlagerungen == null ? null : ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(artikelWarenLagerEinlagerungen);
        }

        public async Task<List<ArtikelMitEinlagerungen>?> FindAllWarehousedArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantenId,
            int start = 0, int length = 5)
        {
            // start and length page the rows the same way as the per-order lookup.
            string path = $"artikel/bestellung/lieferant/{lieferantenId}/warehoused?start={start}&length={length}";
            // Uses the same null pass-through and client-side grouping as the per-order variant;
            // only the path differs.
            List<ArtikelWarehoused>? artikelWarenLagerEinlagerungen = await GetList<ArtikelWarehoused, MobileArtikelWarehousedDto>(cancellationToken, path);
            return artikelWarenLagerEinlagerungen == null ? null : ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(artikelWarenLagerEinlagerungen);
        }

        public async Task<List<ArtikelAufPlatzMitMhdChargen>?> GetAllArtikelAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            string path = $"artikel/warenlagerplatz/{platzId}";
            if (!string.IsNullOrWhiteSpace(searchKeyWord))
            {
                path += $"?searchKeyWord={searchKeyWord}&start={start}&length={length}";
            }
            else
            {
                path += $"?start={start}&length={length}";
            }

            // The grouping helper is given ArtikelAufPlatzMitMhdChargen as result type and the
            // fetched item type, so callers receive the grouped type rather than the fetched
            // items.
            List<ArtikelAufWarenLagerPlatzItem>? artikelAufWarenLagerPlatzItems = await GetList<ArtikelAufWarenLagerPlatzItem, MobileArtikelAufWarenLagerPlatzItem>(cancellationToken, path);
            return artikelAufWarenLagerPlatzItems == null
                ? null
                : ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(artikelAufWarenLagerPlatzItems);
        }

        public async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>?> GetAllArtikelWithZustandAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId,
            string searchKeyWord = null, int start = 0, int length = 5)
        {
            // Unlike the other keyword lookups, the keyword comes after start and length: platzId
            // 7 and keyword abc give
            // artikel/zustand/warenlagerplatz/7?start=0&length=5&searchKeyWord=abc.
            string path = string.IsNullOrWhiteSpace(searchKeyWord)
                ? $"artikel/zustand/warenlagerplatz/{platzId}?start={start}&length={length}"
                : $"artikel/zustand/warenlagerplatz/{platzId}?start={start}&length={length}&searchKeyWord={searchKeyWord}";

            List<ArtikelWithZustandAufWarenLagerPlatzItem>? artikelAufWarenLagerPlatzItems = await GetList<ArtikelWithZustandAufWarenLagerPlatzItem, MobileArtikelWithZustandAufWarenLagerPlatzItem>(cancellationToken, path);
            // Both type arguments of the grouping helper are the item type, so the grouped result
            // keeps the item type the method declares.
            return artikelAufWarenLagerPlatzItems == null
                ? null
                : ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelWithZustandAufWarenLagerPlatzItem, ArtikelWithZustandAufWarenLagerPlatzItem>(artikelAufWarenLagerPlatzItems);
        }

        /// <summary>
        /// Pages the articles of one box location with no keyword filter and no grouping, so the
        /// list is returned as fetched.
        /// </summary>
        public Task<List<ArtikelInBox>> GetAllArtikelInBox(CancellationToken cancellationToken, int platzId
            , int start = 0, int length = 5)
        {
            string path = $"artikel/boxplatz/{platzId}?start={start}&length={length}";
            return GetList<ArtikelInBox, MobileArtikelInBox>(cancellationToken, path);
        }

        public Task<List<ArtikelDetail>?> GetAllArtikelDetails(CancellationToken cancellationToken, int artikelId)
        {
            // Details are requested in the current culture's language, so a current culture of
            // de-DE sends language=de.
            var cultureInfo = CultureInfo.CurrentCulture;
            string path = $"artikel/{artikelId}/details?language={cultureInfo.TwoLetterISOLanguageName}";
            return GetList<ArtikelDetail, MobileArtikelDetailDto>(cancellationToken, path);
        }

        public async Task<List<ArtikelAufNachschubliste>?> GetAllArtikelAufNachschubliste(
            CancellationToken cancellationToken, MobileNachschublisteType type, int startplatz
            , Model.NachschubSortierung sortierung, Model.SortDirection direction, bool fifo)
        {
            // Enums are sent as numbers and fifo through bool formatting, so enum values 1, 2 and
            // 0 with startplatz 7 and fifo true give
            // artikel/nachschubliste/1/startplatz/7?sort=2&direction=0&fifo=True.
            string path = $"artikel/nachschubliste/{(int)type}/startplatz/{startplatz}" +
                          $"?sort={(int)sortierung}&direction={(int)direction}&fifo={fifo}";
            List<ArtikelAufNachschubliste>? artikelAufNachschublisten = await GetList<ArtikelAufNachschubliste, MobileArtikelAufNachschubliste>(cancellationToken, path);
            // Grouping uses the item type as both type arguments, and a null fetch stays null.
            return artikelAufNachschublisten == null
                ? null
                : ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufNachschubliste, ArtikelAufNachschubliste>(artikelAufNachschublisten);
        }

        public Task<List<Artikel>> FindLieferantenArtikel(CancellationToken cancellationToken,
            int lieferantKey, string artikelSpeicher)
        {
            // Combines the lieferantKey path segment with the same artikelSpeicher query
            // FindArtikelByArtikelSpeicher sends.
            string path = $"artikel/lieferant/{lieferantKey}?artikelSpeicher={artikelSpeicher}";
            return GetList<Artikel, MobileArtikelWithLagerbestandInfoDto>(cancellationToken, path);
        }

        public Task ChangeArtikelDetails(CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail)
        {
            string path = $"artikel/{artikelId}/details";
            // Posts to the details path without the language parameter the read adds, and the
            // returned Task carries no result for the caller.
            return PostObject<ArtikelDetail, MobileArtikelDetailDto, string, string>(cancellationToken, path, artikelDetail);
        }
    }
}

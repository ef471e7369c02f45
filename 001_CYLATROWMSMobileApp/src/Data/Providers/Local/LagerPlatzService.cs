/*
 * Answers storage-location, picking-cart and inventory-place queries by reading the in-memory
 * collections and helper methods of the injected DataProvider. Each public method wraps its query
 * in a lambda handed to the base class's DelayedTask together with the caller's cancellation
 * token, so callers always receive a Task. Most methods pass their result through CheckResult
 * before returning it. The list methods take start and length for paging, applied with Skip and
 * Take (start 20, length 10 yields the 21st to 30th match). Found places are projected into
 * suggestion, inventory or quantity view types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Data.Providers.Server; 
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LagerPlatzService : Service, ILagerPlatzService
    {
        public LagerPlatzService(IDataProvider dataProvider, ISettingsData settingsData, Localization.ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        { }

        /// <summary>
        /// Builds a detail object from the place with the matching key. Maximum weight, comment
        /// text, type and a last-inventory date of one month before now are fixed values rather
        /// than read from the place.
        /// </summary>
        public Task<WarenLagerPlatzAllInfo> GetLagerPlatzById(CancellationToken cancellationToken, int lagerplatzId)
        {
            return DelayedTask<WarenLagerPlatzAllInfo>(cancellationToken, () =>
            {
                var lagerplatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Key == lagerplatzId);

                if(lagerplatz != null)
                    return new WarenLagerPlatzAllInfo
                           {
                               GewichtMax = 0,
                               Key = lagerplatz.Key,
                               Kommentar = "Kommentar",
                               Name = lagerplatz.Name,
                               Status = lagerplatz.Status,
                               Typ = LagerPlatzTyp.Regalplatz,
                               WmsInventurDatum = DateTime.Now.AddMonths(-1),
                           };

                // Unlike the other lookups, a missing key gives a null result here and does not go
                // through CheckResult.
                return null;
            });
        }

        public Task<WarenLagerPlatz> FindLagerPlatz(CancellationToken cancellationToken, string name, bool checkActive = true)
        {
            return DelayedTask<WarenLagerPlatz>(cancellationToken, () =>
            {
                // Equals is an ordinal, case-sensitive match, so "A-01" does not find "a-01". The
                // first place with that name wins.
                var lagerPlatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name.Equals(name));

                CheckResult(lagerPlatz);

                return lagerPlatz;
            });
        }

        public Task<WarenLagerPlatz> FindLagerPlatzMitBestand(CancellationToken cancellationToken, string name)
        {
            return DelayedTask<WarenLagerPlatz>(cancellationToken, () =>
            {
                var lagerPlatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name.Equals(name));

                CheckResult(lagerPlatz);

                // The sum covers every article entry on the place, so a place with no entries, or
                // with entries of 2 and -2, counts as empty and throws. MengeUtils decides how
                // close to zero counts as equal.
                if (MengenUtils.IsMengeEqualTo(lagerPlatz.Artikel.Sum(a => a.MengeAktuell), 0))
                    throw new DataProviderException("Kein passender Bestand auf Lagerplatz gefunden");

                return lagerPlatz;
            });
        }

        public Task<List<WarenLagerPlatzVorschlag>> GetAllEmptyWarenLagerPlatz(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            return DelayedTask<List<WarenLagerPlatzVorschlag>>(cancellationToken, () =>
            {
                var result = new List<WarenLagerPlatzVorschlag>();

                // Only normal places with no article entries qualify. Paging happens before
                // projection, so at most length suggestions are built.
                foreach (var platz in DataProvider.GetNormalLagerplaetze().Where(l => !l.Artikel.Any()).Skip(start).Take(length))
                {
                    var lagerplatzVorschlag = new WarenLagerPlatzVorschlag();

                    lagerplatzVorschlag.AssignValuesFrom(platz);

                    // A place is marked as a default when the requested article is among its
                    // assigned default articles, even though it is currently empty.
                    lagerplatzVorschlag.IsVorgabe = platz.VorgabeArtikel.Any(va => va.Key == artikelId);

                    // This flag is true only for the pair of place key 6 and article id 1. Every
                    // other combination gets false.
                    lagerplatzVorschlag.IsPlatzWoArtikelLag = platz.Key == 6 && artikelId == 1;

                    result.Add(lagerplatzVorschlag);
                }

                CheckResult(result);

                return result;
            });
        }

        public Task<List<WarenLagerPlatzVorschlag>> GetAllAssignedWarenLagerPlatz(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            return DelayedTask<List<WarenLagerPlatzVorschlag>>(cancellationToken, () =>
            {
                var result = new List<WarenLagerPlatzVorschlag>();

                // Selects normal places holding at least one entry of the requested article, then
                // pages them.
                foreach (var platz in DataProvider.GetNormalLagerplaetze().Where(l => l.Artikel.Any(a=>a.Key == artikelId)).Skip(start).Take(length))
                {
                    var lagerplatzVorschlag = new WarenLagerPlatzVorschlag();

                    lagerplatzVorschlag.AssignValuesFrom(platz);

                    // Several entries of the same article on one place are added up, so entries of
                    // 3 and 5 give a total of 8. Entries of other articles are ignored.
                    lagerplatzVorschlag.AnzahlGesammt = platz.Artikel.Where(a => a.Key == artikelId).Sum(a => a.MengeAktuell);

                    lagerplatzVorschlag.IsVorgabe = platz.VorgabeArtikel.Any(va => va.Key == artikelId);

                    result.Add(lagerplatzVorschlag);
                }

                CheckResult(result);

                return result;
            });
        }

        public Task<Kommissionierwagen> GetKommissionierwagenByName(CancellationToken cancellationToken, string name)
        {
            return DelayedTask<Kommissionierwagen>(cancellationToken, () =>
            {
                var lagerPlatz = DataProvider.Kommissionierwagen.FirstOrDefault(k => k.Name == name);

                CheckResult(lagerPlatz);

                return lagerPlatz;
            });
        }

        public Task<List<Kommissionierwagen>> GetAllKommissionierwagen(CancellationToken cancellationToken)
        {
            return DelayedTask<List<Kommissionierwagen>>(cancellationToken, () =>
            {
                // The cast projects each cart into a new list, so callers do not receive the
                // provider's collection itself.
                var result = DataProvider.Kommissionierwagen.Select(k => (Kommissionierwagen)k).ToList();

                CheckResult(result);

                return result;
            });
        }

        public Task<List<WarenLagerPlatzInventur>> GetAllWarenLagerPlatzByInventur(CancellationToken cancellationToken, int inventurId, int start = 0, int length = 10)
        {
            return DelayedTask<List<WarenLagerPlatzInventur>>(cancellationToken, () =>
            {
                // Only inventories whose status orders at or before Gezaehlt are accepted. This
                // relies on the numeric order of the InventurStatus values.
                var inventur = DataProvider.Inventuren.FirstOrDefault(i => i.Key == inventurId && i.Status <= InventurStatus.Gezaehlt);

                CheckResult(inventur);

                // Uncounted places sort first because false orders before true, and places are
                // then ordered by name. Select runs lazily until ToList, so the counting call
                // below runs only for places on the requested page.
                var result = inventur.Plaetze.OrderBy(p => p.InventurGezaehlt).ThenBy(p => p.Name).Skip(start).Take(length).Select(p =>
                                                                                                                           {
                                                                                                                               var platzInventur = new WarenLagerPlatzInventur();
                                                                                                                               platzInventur.AssignValuesFrom(p);
                                                                                                                               platzInventur.InvGezaehlt = p.InventurGezaehlt;
                                                                                                                               // IstMenge and SollMenge are counts of article
                                                                                                                               // entries, not summed quantities. A place with three
                                                                                                                               // entries, two of them counted, gets Soll 3 and Ist
                                                                                                                               // 2.
                                                                                                                               platzInventur.IstMenge = DataProvider.GetGezaehlteArtikelAufPlatz(inventur, p).Count;
                                                                                                                               platzInventur.SollMenge = p.Artikel.Count;
                                                                                                                               return platzInventur;
                                                                                                                           }).ToList();


                CheckResult(result);

                return result;
            });
        }

        public Task<List<WarenLagerPlatzArtikel>> GetAllWarenLagerPlatzByArtikel(CancellationToken cancellationToken, int artikelId, int start = 0, int length = 10)
        {
            return DelayedTask<List<WarenLagerPlatzArtikel>>(cancellationToken, () =>
            {
                // Unlike the suggestion methods, this searches all places rather than only normal
                // ones. The query is deferred and runs when the loop enumerates it.
                var LagerPlaetze = DataProvider.Lagerplaetze.Where(l => l.Artikel.Any(a => a.Key == artikelId));

                var result = new List<WarenLagerPlatzArtikel>();

                foreach (var l in LagerPlaetze)
                {
                    // MengeAktuell adds only the entries of the requested article, using 0 for
                    // every other entry on the same place.
                    result.Add(new WarenLagerPlatzArtikel { Key = l.Key,  Name = l.Name, Status = l.Status, MengeAktuell = l.Artikel.Sum(a => a.Key == artikelId ? a.MengeAktuell : 0), Typ = l.Typ});
                }

                // The check sees the full unpaged list. A start beyond its end still passes and
                // returns an empty page.
                CheckResult(result);

                return result.Skip(start).Take(length).ToList();
            });
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllUmlagerungsPlatz(CancellationToken cancellationToken)
        {
            return DelayedTask<List<WarenLagerPlatzWithMenge>>(cancellationToken, () =>
            {
                // Returns every transfer place from the provider's type filter without paging.
                var result = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Umlagerungsplatz);

                CheckResult(result);

                return result;
            });
        }

        public Task<WarenLagerPlatzWithMenge> GetUmlagerungsPlatz(CancellationToken cancellationToken, string name)
        {
            return DelayedTask<WarenLagerPlatzWithMenge>(cancellationToken, () =>
            {
                // The full transfer-place list is fetched and then searched by exact,
                // case-sensitive name. The first match is used.
                var lagerPlatz = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Umlagerungsplatz).FirstOrDefault(l => l.Name == name);

                CheckResult(lagerPlatz);

                return lagerPlatz;
            });
        }

        public Task<List<WarenLagerPlatzWithMenge>> GetAllWarenEingangsPlatz(CancellationToken cancellationToken)
        {
            return DelayedTask<List<WarenLagerPlatzWithMenge>>(cancellationToken, () =>
            {
                // Same pattern as the transfer places, filtered to goods-receipt places.
                var result = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang);

                CheckResult(result);

                return result;
            });
        }

        public Task<WarenLagerPlatzWithMenge> GetWarenEingangsPlatz(CancellationToken cancellationToken, string name)
        {
            return DelayedTask<WarenLagerPlatzWithMenge>(cancellationToken, () =>
            {
                // Looks up a goods-receipt place by exact name. A name that exists only on another
                // place type is not found.
                var lagerPlatz = DataProvider.GetLagerplaetzeByTyp(LagerPlatzTyp.Wareneingang).FirstOrDefault(l => l.Name == name);

                CheckResult(lagerPlatz);

                return lagerPlatz;
            });
        }
    }
}

/*
 * Answers article queries and article edits for the mobile warehouse app from collections held by
 * DataProvider: supplier orders, bins, storage bookings and the article list. Each public method
 * runs its work inside DelayedTask with the caller's cancellation token and hands a looked-up
 * value or result list to CheckResult. Paging is done with Skip(start).Take(length) after
 * filtering, so a page always counts filtered rows. Two private helpers compute open order lines
 * and warehoused quantities per bin. The supplier-wide methods call those helpers with start 0 and
 * length int.MaxValue, merge rows across all of the supplier's orders, and only then page the
 * merged list. ChangeArtikelDetails writes into the shared Artikel objects in place, so every
 * later query sees the change.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class ArtikelService
        : Service, IArtikelService
    {
        public ArtikelService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public async Task<List<Artikel>> FindArtikelByArtikelSpeicher(CancellationToken cancellationToken, string artikelSpeicher)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // Exact lookup by artikelSpeicher; the list goes to CheckResult unchanged, and
                // CheckResult decides how an empty result is treated.
                List<Artikel> result = DataProvider.FindArtikelByArtikelSpeicher(artikelSpeicher);
                CheckResult(result);
                return result;
            });
        }

        public async Task<List<Artikel>> FindArtikelBySearchKeyWord(CancellationToken cancellationToken, string searchKeyWord, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // Unlike the lookup above, this passes true as the second argument. Paging runs
                // over the full match list, so start 5 and length 5 returns matches six to ten.
                List<Artikel> result = DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord, true).Skip(start).Take(length).ToList();
                CheckResult(result);
                return result;
            });
        }

        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                var result = FindAllOpenArtikelFromBestellungInternal(bestellungId, searchKeyWord, start, length);
                CheckResult(result);
                return result;
            });
        }

        public async Task<List<ArtikelFromBestellung>> FindAllOpenArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // Collects one row per distinct article (by Equals) across every order of the
                // supplier.
                var result = new List<ArtikelFromBestellung>();
                foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantId))
                {
                    // Asks the helper for all rows, with start 0 and length int.MaxValue, so
                    // paging happens once on the merged list below.
                    foreach (var artikel in FindAllOpenArtikelFromBestellungInternal(bestellung.Key, searchKeyWord, 0, int.MaxValue))
                    {
                        var existingItem = result.FirstOrDefault(a => a.Equals(artikel));
                        if (existingItem == null)
                        {
                            // A new object is built for the first occurrence so the summing below
                            // does not change the objects the helper returned, which can be the
                            // provider's own order lines.
                            existingItem = new ArtikelFromBestellung();
                            existingItem.AssignValuesFrom(artikel);
                            result.Add(existingItem);
                        }

                        // Later occurrences of the same article in other orders add their ordered
                        // and delivered quantities onto this row.
                        existingItem.Menge += artikel.Menge;
                        existingItem.MengeGeliefert += artikel.MengeGeliefert;
                    }
                }

                var finalResult = result.Skip(start).Take(length).ToList();
                CheckResult(finalResult);
                return finalResult;
            });
        }

        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromBestellung(CancellationToken cancellationToken, int bestellungId, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // An id of 0 lists the items stored today from HeuteEingelagert.
                List<ArtikelMitEinlagerungen> result = ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(bestellungId == 0 ? DataProvider.HeuteEingelagert.Skip(start).Take(length).ToList() : FindAllWarehousedArtikelFromBestellungInternal(bestellungId, start, length));
                CheckResult(result);
                return result;
            });
        }

        public async Task<List<ArtikelMitEinlagerungen>> FindAllWarehousedArtikelFromOpenBestellungenByLieferanten(CancellationToken cancellationToken, int lieferantenId, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                var result = new List<ArtikelWarehoused>();
                foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantenId))
                {
                    foreach (var fromBestellung in FindAllWarehousedArtikelFromBestellungInternal(bestellung.Key, 0, int.MaxValue))
                    {
                        // A row matches only for the same article in the same bin, so the merged
                        // list keeps one row per article per bin name across all of the supplier's
                        // orders.
                        var exisitingItem = result.FirstOrDefault(a => a.Equals(fromBestellung) && a.LagerPlatzName.Equals(fromBestellung.LagerPlatzName));
                        if (exisitingItem == null)
                        {
                            exisitingItem = new ArtikelWarehoused();
                            exisitingItem.AssignValuesFrom(fromBestellung);
                            exisitingItem.LagerPlatzName = fromBestellung.LagerPlatzName;
                            result.Add(exisitingItem);
                        }

                        // Quantities from different orders stored to the same bin add up; for
                        // example, 3 from one order and 4 from another give 7.
                        exisitingItem.MengeAktuell += fromBestellung.MengeAktuell;
                    }
                }

                // As in the single-order case, the page is cut before grouping.
                var finalResult = ArtikelMitEinlagerungen.GroupArtikelMitEinlagerungen(result.Skip(start).Take(length).ToList());
                CheckResult(finalResult);
                return finalResult;
            });
        }

        public async Task<List<ArtikelAufPlatzMitMhdChargen>> GetAllArtikelAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // First throws InvalidOperationException when no bin has platzId. Each bin entry
                // is cast to ArtikelAufWarenLagerPlatzItem.
                var artikelOnLagerplatzAfter = DataProvider.Lagerplaetze.First(p => p.Key == platzId).Artikel.Select(a => (ArtikelAufWarenLagerPlatzItem)a).ToList();

                bool searchKeywordSet = !string.IsNullOrWhiteSpace(searchKeyWord);

                if (searchKeywordSet)
                {
                    var foundArtikel = DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord);
                    // Keeps only bin entries whose Key appears among the search hits. Blank or
                    // whitespace keywords skip this filter.
                    artikelOnLagerplatzAfter.RemoveAll(a => !foundArtikel.Any(s => s.Key == a.Key));
                }

                // Sorting by Key before Skip/Take makes pages repeatable. Grouping by MHD/Charge
                // runs only on the page.
                var result = ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelAufPlatzMitMhdChargen, ArtikelAufWarenLagerPlatzItem>(artikelOnLagerplatzAfter.OrderBy(a => a.Key).Skip(start).Take(length).ToList());
                CheckResult(result);
                return result;
            });
        }

        public async Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> GetAllArtikelWithZustandAufWarenLagerPlatz(CancellationToken cancellationToken, int platzId, string searchKeyWord = null, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // First throws when the bin does not exist.
                var warehouseInfo = DataProvider.Lagerplaetze.First(p => p.Key == platzId);

                bool searchKeywordSet = !string.IsNullOrWhiteSpace(searchKeyWord);

                List<Artikel> foundArtikel = new List<Artikel>();

                if (searchKeywordSet)
                {
                    foundArtikel = DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord);
                }

                // Here the whole bin is grouped first, and filtering and paging come after. So,
                // unlike the method above, length counts grouped articles.
                var allArtikel = ArtikelAufPlatzMitMhdChargen.GroupArtikelMitMhdChargeInfos<ArtikelWithZustandAufWarenLagerPlatzItem, ArtikelAufWarenLagerPlatzItemForFake>(warehouseInfo.Artikel);
                var result = new List<ArtikelWithZustandAufWarenLagerPlatzItem>();

                foreach (var artikelAufPlatzMitMhdChargen in allArtikel)
                {
                    if (!searchKeywordSet || foundArtikel.Any(s => s.Key == artikelAufPlatzMitMhdChargen.Key))
                    {
                        // The condition comes from the matching entry in ArtikelList. First throws
                        // if the bin holds an article key missing from that list.
                        artikelAufPlatzMitMhdChargen.ArtikelZustand = DataProvider.ArtikelList.First(a => a.Key == artikelAufPlatzMitMhdChargen.Key).ZustandId;

                        // Takes RetourePos from the first bin entry with this key, even when
                        // several entries for the article are grouped together.
                        artikelAufPlatzMitMhdChargen.RetourePosition = warehouseInfo.Artikel.First(a => a.Key == artikelAufPlatzMitMhdChargen.Key).RetourePos;

                        result.Add(artikelAufPlatzMitMhdChargen);
                    }
                }


                var finalResult = result.Skip(start).Take(length).ToList();
                CheckResult(finalResult);
                return finalResult;
            });
        }

        public async Task<List<ArtikelInBox>> GetAllArtikelInBox(CancellationToken cancellationToken, int platzId, int start = 0, int length = 5)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // Maps every entry of the box to a new ArtikelInBox carrying its MengeAktuell,
                // then pages the mapped list.
                var result = DataProvider.GetBox(platzId).Artikel.Select(a =>
                {
                    ArtikelInBox item = new ArtikelInBox
                    {
                        MengeAktuell = a.MengeAktuell
                    };

                    item.AssignValuesFrom(a);
                    return item;
                }).Skip(start).Take(length).ToList();

                CheckResult(result);
                return result;
            });
        }

        public async Task<List<ArtikelDetail>> GetAllArtikelDetails(CancellationToken cancellationToken, int artikelId)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // FirstOrDefault yields null for an unknown id. That null goes to CheckResult
                // before GetArtikelDetails is reached.
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);

                CheckResult(artikel);
                return DataProvider.GetArtikelDetails(artikel);
            });
        }

        public async Task<List<ArtikelAufNachschubliste>> GetAllArtikelAufNachschubliste(CancellationToken cancellationToken, MobileNachschublisteType type, int startplatz, NachschubSortierung sortierung, SortDirection direction, bool fifo)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                // The list from GetArtikelAufNachschubliste is checked before sorting and is
                // returned whole, without paging.
                var result = DataProvider.GetArtikelAufNachschubliste(startplatz);
                CheckResult(result);

                // Lagerplatzsortierung orders by WarenlagerPlatzName, and any other value orders
                // by Menge. ASC sorts ascending, and any other direction sorts descending.
                return ((sortierung == NachschubSortierung.Lagerplatzsortierung) ? (direction == SortDirection.ASC ? result.OrderBy(a => a.WarenlagerPlatzName) : result.OrderByDescending(a => a.WarenlagerPlatzName)) : (direction == SortDirection.ASC ? result.OrderBy(a => a.Menge) : result.OrderByDescending(a => a.Menge))).ToList();
            });
        }

        public async Task<List<Artikel>> FindLieferantenArtikel(CancellationToken cancellationToken, int lieferantKey, string artikelSpeicher)
        {
            return await DelayedTask(cancellationToken, () =>
            {
                var artikelList = DataProvider.FindArtikelByArtikelSpeicher(artikelSpeicher);
                CheckResult(artikelList);

                // A supplier key of 0 returns the plain search hits without checking the supplier.
                if (lieferantKey == 0)
                    return artikelList;

                var artikelResult = new List<Artikel>();
                // Flattens the article lines of all of this supplier's orders into one list.
                var bestellArtikel = DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantKey).SelectMany(b => b.Artikel).ToList();

                if (bestellArtikel.Count > 0)
                {
                    foreach (var artikel in artikelList)
                    {
                        // Keeps a search hit when its Key appears on any of those order lines.
                        // Duplicate lines do not add duplicates, because the loop runs over the
                        // hits.
                        if (bestellArtikel.FirstOrDefault(a => a.Key == artikel.Key) != null)
                            artikelResult.Add(artikel);
                    }
                }

                // Throws both when no hit matches and when the supplier has no orders at all,
                // because artikelResult is then still empty.
                if (artikelResult.Count == 0)
                    throw new ForbiddenContentException("Dem ausgewählten Lieferanten ist der Artikel nicht zugeordnet.");

                return artikelResult;
            });
        }

        public async Task ChangeArtikelDetails(CancellationToken cancellationToken, int artikelId, ArtikelDetail artikelDetail)
        {
            await DelayedTask(cancellationToken, () =>
            {
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);
                CheckResult(artikel);

                // Only cArtNr and cBarcode can be edited; any other detail name throws
                // ForbiddenContentException. The new value is written straight into the article
                // object in ArtikelList.
                switch (artikelDetail.Name)
                {
                    case "cArtNr": artikel.Nummer = artikelDetail.Value; break;
                    case "cBarcode": artikel.Barcode = artikelDetail.Value; break;
                    default:
                        throw new ForbiddenContentException("Artikeldetail kann nicht bearbeitet werden");
                }

                // The true only gives the lambda a result; the awaiting method discards it.
                return true;
            });
        }

        #region Helpers

        /// <summary>
        /// For each article of the order (once, however many order lines hold it) and each bin that
        /// holds it, MengeAktuell is the sum of all the order's Einlagerungen of the article to that bin.
        /// </summary>
        private List<ArtikelWarehoused> FindAllWarehousedArtikelFromBestellungInternal(int bestellungId, int start, int length)
        {
            var result = new List<ArtikelWarehoused>();
            // Loops over every order with this key. An unknown id yields an empty list rather than
            // an exception.
            foreach (var bestellung in DataProvider.LieferantenBestellungen.Where(b => b.Key == bestellungId))
            {
                // GroupBy/First keeps one line per article key, so an article on several lines of
                // the order is handled once.
                foreach (var artikelFromBestellungDto in bestellung.Artikel.GroupBy(a => a.Key).Select(g => g.First()))
                {
                    // Scans every bin, but only bins that list the article go on to the booking
                    // search below.
                    foreach (var lagerPlatz in DataProvider.Lagerplaetze)
                    {
                        if (lagerPlatz.Artikel.FirstOrDefault(a => a.Key.Equals(artikelFromBestellungDto.Key)) != null)
                        {
                            // Selects the order's bookings into this bin that contain the article.
                            var einlagerungen = DataProvider.Einlagerungen.Where(e =>
                            {
                                if (e.LieferantenBestellungKey.Equals(bestellung.Key))
                                {
                                    if (e.WarenLagerPlatzKey.Equals(lagerPlatz.Key))
                                    {
                                        return e.Artikel.Any(a => a.Key.Equals(artikelFromBestellungDto.Key));
                                    }
                                }
                                return false;
                            }).ToList();

                            // A bin that holds the article without a booking from this order
                            // produces no row.
                            if (einlagerungen.Count > 0)
                            {
                                ArtikelWarehoused item = new ArtikelWarehoused();
                                item.AssignValuesFrom(artikelFromBestellungDto);
                                // Adds the article's Menge over all lines of all matching
                                // bookings; for example, bookings with lines of 2, 5 and 1 give 8.
                                item.MengeAktuell = einlagerungen.Sum(e => e.Artikel.Where(a => a.Key.Equals(artikelFromBestellungDto.Key)).Sum(a => a.Menge));
                                item.LagerPlatzName = lagerPlatz.Name;

                                result.Add(item);
                            }
                        }
                    }
                }
            }

            // The supplier-wide method passes 0 and int.MaxValue here to get every row.
            return result.Skip(start).Take(length).ToList();
        }

        private List<ArtikelFromBestellung> FindAllOpenArtikelFromBestellungInternal(int bestellungId, string searchKeyWord, int start, int length)
        {
            // First throws when the order id is unknown. A line is open while MengeGeliefert is
            // below Menge, so a line with Menge 10 and 10 delivered is dropped.
            var openArtikelResult = DataProvider.LieferantenBestellungen.First(b => b.Key == bestellungId).Artikel.Where(a => a.MengeGeliefert < a.Menge).ToList();
            var result = new List<ArtikelFromBestellung>();

            // With no keyword, every open line still passes through ArtikelMatchesKeyword with the
            // flags true and false, and accepted lines are added as the provider's own objects.
            if (string.IsNullOrEmpty(searchKeyWord))
            {
                foreach (ArtikelFromBestellung openArtikel in openArtikelResult)
                {
                    if (DataProvider.ArtikelMatchesKeyword(openArtikel, searchKeyWord, true, false))
                    {
                        result.Add(openArtikel);
                    }
                }
            }
            else
            {
                // With a keyword, results follow the order of the search hits, not the order's
                // line order.
                foreach (var foundArtikel in DataProvider.FindArtikelByArtikelSpeicher(searchKeyWord))
                {
                    // Only the first open line with the article's key is used, even if the order
                    // holds the article on several lines.
                    var matchingOpenArtikel = openArtikelResult.FirstOrDefault(a => a.Key == foundArtikel.Key);

                    if (matchingOpenArtikel != null)
                    {
                        // For a hit with Faktor above 1, for example 6, a copy is returned
                        // carrying that Faktor, so the stored order line keeps its own Faktor.
                        if (foundArtikel.Faktor > 1)
                        {
                            ArtikelFromBestellung newItem = new ArtikelFromBestellung
                            {
                                Menge = matchingOpenArtikel.Menge
                            };

                            newItem.AssignValuesFrom(matchingOpenArtikel);
                            newItem.Faktor = foundArtikel.Faktor;
                            result.Add(newItem);
                        }
                        else
                        {
                            result.Add(matchingOpenArtikel);
                        }
                    }
                }
            }

            // Paging is applied after filtering.
            return result.Skip(start).Take(length).ToList();
        }

        #endregion
    }
}

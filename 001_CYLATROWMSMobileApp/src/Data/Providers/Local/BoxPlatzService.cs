/*
 * Serves box-place lookups from the local in-memory DataProvider, mapping its box and picking-cart
 * records into the BoxPlatz model types. Each method hands its query as a lambda, together with
 * the cancellation token, to the inherited DelayedTask. Every lookup except the cart listing
 * passes its raw result to CheckResult before mapping or returning it.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Realisiert einen Service, der lokale Boxplätze zurück gibt.
    /// </summary>
    public class BoxPlatzService : Service, IBoxPlatzService
    {
        /// <summary>
        /// Basiskonstruktor um eine Instanz von <see cref="BoxPlatzService"/> zu initialisieren
        /// </summary>
        /// <param name="dataProvider">Globaler Datenprovider</param>
        /// <param name="settingsData">dynamische Serviceeinstellungen</param>
        /// <param name="localizationProvider">Globale Lokalisierung</param>
        public BoxPlatzService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Gibt alle BoxPlätze für Lagerplatz basierend auf Wagen Key zurück
        /// </summary>
        public Task<List<BoxPlatzAllInfo>> GetBoxenInfoForLagerPlatz(CancellationToken cancellationToken, int platzId)
        {
            return DelayedTask(cancellationToken, () =>
                {
                    // platzId is matched against the keys of Kommissionierwagen, the picking
                    // carts, not a separate storage-place table; First throws
                    // InvalidOperationException when no cart has that key.
                    var wagen = DataProvider.Kommissionierwagen.First(k => k.Key == platzId);
                    // Every box on the cart is mapped, and cart key and name fill the
                    // storage-place fields; an order number is looked up only for BestellungKey
                    // above zero, so a key of 0 gives null. This list is not passed to
                    // CheckResult.
                    return wagen.Boxen.Select(p => new BoxPlatzAllInfo
                    {
                        Key = p.Key,
                        BoxPlatzId = p.Name,
                        WarenLagerPlatzKey = wagen.Key,
                        WarenlagerPlatz = wagen.Name,
                        Bestellung = p.BestellungKey > 0 ? DataProvider.Bestellungen.First(b => b.Key == p.BestellungKey).BestellNr : null,
                        SollMengeInBox = p.SollMengeInBox,
                        IstMengeInBox = p.MengeAktuell(),
                        Status = p.BoxPlatzStatus,
                        Info = p.BoxPlatzInfo
                    }).ToList();
                }
            );
        }

        /// <summary>
        /// Gibt den BoxPlatz via Id zurück
        /// </summary>
        public Task<BoxPlatzAllInfo> FindBoxById(CancellationToken cancellationToken, int boxId)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // The predicate selects by box key, so at most the first matching box is expected
                // to come back as BoxPlatzAllInfo.
                var result = DataProvider.GetBoxPlatzAllInfo(b => b.Key == boxId);
                CheckResult(result);
                return result;
            });
        }

        /// <summary>
        /// Gibt den BoxPlatz via Name zurück
        /// </summary>
        public Task<BoxPlatz> FindBoxByName(CancellationToken cancellationToken, string name)
        {
            return DelayedTask<BoxPlatz>(cancellationToken, () =>
            {
                var box = DataProvider.GetBox(b => b.Name == name);
                CheckResult(box);
                // Only the key and the name are carried over; the box name becomes BoxPlatzId.
                return new BoxPlatz
                {
                    Key = box.Key,
                    BoxPlatzId = box.Name
                };
            });
        }

        /// <summary>
        /// Gibt die Box BoxPlatz Liste via Artikel zurück
        /// </summary>
        public Task<List<BoxPlatzArtikel>> FindBoxByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // A box matches when any of its article entries has the requested key.
                var results = DataProvider.GetBoxen(b => b.Artikel.Any(a => a.Key == artikelId));
                CheckResult(results);
                // IstMengeInBox counts all article entries in the box, not just the matching ones:
                // a box with three entries, one of them the requested article, reports 3.
                return results.Select(b => new BoxPlatzArtikel()
                {
                    Key = b.Key,
                    BoxPlatzId = b.Name,
                    IstMengeInBox = b.Artikel.Count
                }).ToList();

            });
        }
    }
}

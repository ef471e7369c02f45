using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Answers supplier-order queries from the DataProvider lists. Each query runs inside
    /// DelayedTask with the caller's cancellation token.
    /// </summary>
    public class BestellungService : Service, IBestellungService
    {

        /// <summary>
        /// Basiskonstruktor um eine Instanz von <see cref="BestellungService"/> zu initialisieren
        /// </summary>
        /// <param name="dataProvider">Globaler Datenprovider</param>
        /// <param name="settingsData">dynamische Serviceeinstellungen</param>
        /// <param name="localizationProvider">Globale Lokalisierung</param>
        public BestellungService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }
        /// <summary>
        /// Gibt offene Lieferantenbestellungen anhand von Artikelnummern zurück
        /// </summary>
        public Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken, int start = 0, int length = 10, params string[] artikelNummern)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var matchedBestellungen = new List<LieferantenBestellung>();

                // Matches keep the provider's list order, and that order defines the pages.
                foreach (var bestellung in DataProvider.LieferantenBestellungen)
                {
                    //nur offene lieferanten bestellungen die alle eans enthalten
                    if (!BestellungIsOpenAndMatchesAllEans(bestellung, artikelNummern)) continue;
                    matchedBestellungen.Add(bestellung);
                }
                // Paging applies to the matches, not to all orders: start 20 with length 10
                // returns matches 21 to 30, and a start past the end gives an empty list.
                var result = matchedBestellungen.Skip(start).Take(length).ToList();
                CheckResult(result);
                return result;
            });
        }

        /// <summary>
        ///  Schließt eine Bestellung ab
        /// </summary>
        public Task CompleteBestellung(CancellationToken cancellationToken, int bestellungKey)
        {
            return DelayedTask<Task>(cancellationToken, () =>
            {
                DataProvider.LieferantenBestellungen.First(b => b.Key == bestellungKey).IsAbgeschlossen = true;
                return null;
            });
        }
        /// <summary>
        /// Gibt die heute erstellten, nicht abgeschlossenen Lieferantenbestellungen eines Lieferanten zurück
        /// </summary>
        public Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken, int lieferantKey)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // Every order created today and not completed matches, whatever its time of day.
                var result = DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantKey && b.Erstellt.Date == System.DateTime.Today && !b.IsAbgeschlossen).Select(b => (LieferantenBestellung)b).ToList();
                CheckResult(result);
                return result;
            });
        }
    }
}

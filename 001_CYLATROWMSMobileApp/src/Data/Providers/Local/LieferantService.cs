/*
 * Answers supplier queries from DataProvider's Lieferanten and LieferantenBestellungen
 * collections, running each query through the inherited DelayedTask with the caller's cancellation
 * token. FindLieferantMitOffenerBestellung keeps a supplier when at least one of its orders passes
 * BestellungIsOpenAndMatchesAllEans for the given article numbers. GetLieferanten takes the
 * suppliers without any filter. Both methods page with start and length and pass the page to
 * CheckResult before returning it.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LieferantService : Service, ILieferantService
    {
        public LieferantService(
            IDataProvider dataProvider,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<Lieferant>> FindLieferantMitOffenerBestellung(CancellationToken cancellationToken,
                                                                       int start = 0,
                                                                       int length = 10,
                                                                       params string[] artikelNummern)
        {
            return DelayedTask(cancellationToken, () =>
            {
                var lieferanten = new List<Lieferant>();

                foreach (var lieferant in DataProvider.Lieferanten)
                {
                    foreach (var besellung in DataProvider.LieferantenBestellungen)
                    {
                        // An order belongs to a supplier when its LieferantenKey equals the
                        // supplier's Key, so one supplier is checked against the whole order list.
                        if (besellung.LieferantenKey.Equals(lieferant.Key)
                            && BestellungIsOpenAndMatchesAllEans(besellung, artikelNummern))
                        {
                            lieferanten.Add(lieferant);
                            // Stopping at the first matching order adds the supplier once in this
                            // pass, even when several of its orders match.
                            break;
                        }
                    }
                }

                // Paging runs after filtering, so start counts matching suppliers only. For
                // example, with 15 matches, start 10 and length 10 give matches 11 to 15, and
                // start 20 gives an empty list.
                var result = lieferanten.Skip(start).Take(length).ToList();

                CheckResult(result);

                return result;

            });
        }

        public Task<List<Lieferant>> GetLieferanten(CancellationToken cancellationToken,
                                                    int start = 0,
                                                    int length = 10)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // Unlike the filtered query, start here counts every supplier in
                // DataProvider.Lieferanten.
                var result = DataProvider.Lieferanten.Skip(start).Take(length).ToList();

                CheckResult(result);

                return result;
            });
        }
    }
}

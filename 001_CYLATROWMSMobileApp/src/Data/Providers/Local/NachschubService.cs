/*
 * Computes the total quantity on a replenishment list by summing Menge over DataProvider's items.
 * It wraps that total with the requested type in a Nachschubliste, inside DelayedTask.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class NachschubService : Service, INachschubService
    {
        public NachschubService(
            IDataProvider dataProvider,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<Nachschubliste> GetNachschublisteMenge(CancellationToken cancellationToken, MobileNachschublisteType type)
        {
            // The type argument only labels the result, because the item query always receives 0.
            return DelayedTask(cancellationToken, () =>
            {
                /* Get the current artikel auf nachschubliste */
                var artikelAufNachschubliste = DataProvider.GetArtikelAufNachschubliste(0);

                /* Count the menge from all the items on the nachschubliste so that there can be different lagerplaetze */
                var menge = artikelAufNachschubliste.Sum(a => a.Menge);

                // For example, two entries for the same article on different storage places with
                // Menge 3 and 5 give 8. An empty list gives 0.
                return new Nachschubliste(type, menge);
            });
        }

    }
}

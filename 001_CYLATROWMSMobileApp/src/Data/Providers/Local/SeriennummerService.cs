/*
 * Returns the serial numbers of one article from DataProvider.ArtikelList, running the lookup
 * inside DelayedTask. Each stored number becomes a Seriennummer tagged with the requested article
 * key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Providers;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class SeriennummerService : Service, ISeriennummerService
    {
		public SeriennummerService(
            IDataProvider dataProvider,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<List<Seriennummer>> GetAllSeriennummerByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            return DelayedTask(cancellationToken, () =>
            {
                ArtikelForFake artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);
                List<Seriennummer> allSerienNummern = new List<Seriennummer>();

                // An unknown article, a null collection or an empty collection all yield the empty
                // list created above rather than null.
                if (artikel != null && artikel.Seriennummern != null && artikel.Seriennummern.Count > 0)
                {
                    // ArtikelKey takes the requested id, which equals the found article's Key
                    // through the lookup above.
                    allSerienNummern = artikel.Seriennummern.Select(s => new Seriennummer
                    {
                        ArtikelKey = artikelId,
                        Nummer = s
                    }).ToList();
                }

                CheckResult(allSerienNummern);
                return allSerienNummern;
            });
        }
    }
}

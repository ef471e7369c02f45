/*
 * Wraps order endpoints: two order-list lookups go through the inherited GetList helper, and one
 * completion call is posted straight through RestClient.
 */
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class BestellungService : RestClientService, IBestellungService
    {
        public BestellungService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken,
            int start = 0, int length = 10, params string[] artikelNummern)
        {
            // Joining with "&artikelEANs=" repeats the parameter once per value, so {"111","222"}
            // yields bestellung/artikel?artikelEANs=111&artikelEANs=222&start=0&length=10, and an
            // empty array sends a single empty artikelEANs.
            string artikelEans = string.Join("&artikelEANs=", artikelNummern);
            string path = $"bestellung/artikel?artikelEANs={artikelEans}&start={start}&length={length}";
            return GetList<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, path);
        }

        public Task CompleteBestellung(CancellationToken cancellationToken, int bestellungKey)
        {
            string path = $"bestellung/{bestellungKey}/complete";
            // Posts with a null body, so the key in the path is the only order data sent.
            return RestClient.Post(cancellationToken, path, null);
        }

        public Task<List<LieferantenBestellung>> FindOffeneBestellungen(CancellationToken cancellationToken, int lieferantKey)
        {
            // This overload takes no paging values and no article filter.
            string path = $"bestellung/lieferant/{lieferantKey}";
            return GetList<LieferantenBestellung, MobileLieferantenBestellungDto>(cancellationToken, path);
        }
    }
}

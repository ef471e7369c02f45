/*
 * Fetches the serial numbers of one article as a list through the base GET-and-map helper, which
 * returns null rather than an empty list when the server reply is null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Seriennummer;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class SeriennummerService : RestClientService, ISeriennummerService
    {
        public SeriennummerService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<Seriennummer>> GetAllSeriennummerByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            // E.g. artikelId 42 gives the relative URL seriennummer/artikel/42.
            var url = string.Format($"seriennummer/artikel/{artikelId}");
            return GetList<Seriennummer, MobileSeriennummerDto>(cancellationToken, url);
        }
    }
}

/*
 * Fetches the Zustand list of one article from zustand/artikel/{artikelId}, deserializing
 * MobileZustandDto items and mapping them to models; a null server reply yields null rather than
 * an empty list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Zustand;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class ZustandService : RestClientService, IZustandService
    {
        public ZustandService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public Task<List<Zustand>> FindZustandByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            var url = $"zustand/artikel/{artikelId}";
            return GetList<Zustand, MobileZustandDto>(cancellationToken, url);
        }
    }
}

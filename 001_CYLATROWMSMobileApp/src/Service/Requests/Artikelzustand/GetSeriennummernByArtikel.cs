using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public class GetSeriennummernByArtikel : ServiceListRequest<Seriennummer>, IGetSeriennummernByArtikel
    {
        public GetSeriennummernByArtikel(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public int ArtikelId { get; set; }

        /// <summary>
        /// Offset and limit are ignored, so every serial number of the article is returned at once.
        /// </summary>
        protected override Task<List<Seriennummer>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<ISeriennummerService>()?.GetAllSeriennummerByArtikel(
                CancellationTokenSource.Token, ArtikelId);
        }
    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    public class FindZustandByArtikel : ServiceListRequest<Zustand>, IFindZustandByArtikel
    {
        public FindZustandByArtikel(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public int ArtikelId { get; set; }

        /// <summary>
        /// Offset and limit are ignored, so every condition allowed for the article is returned at
        /// once.
        /// </summary>
        protected override Task<List<Zustand>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IZustandService>()?.FindZustandByArtikel(
                CancellationTokenSource.Token, ArtikelId);
        }
    }
}

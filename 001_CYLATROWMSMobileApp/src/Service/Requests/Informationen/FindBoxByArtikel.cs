/*
 * Lists the boxes that hold one article, via IBoxPlatzService.FindBoxByArtikel keyed by ArtikelId.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public class FindBoxByArtikel : ServiceListRequest<BoxPlatzArtikel>, IFindBoxByArtikel
    {
        public FindBoxByArtikel(IServiceProvider serviceProvider) : base(serviceProvider) { }
        
        public int ArtikelId { get; set; }

        /// <summary>
        /// The service receives only the token and ArtikelId; offset and limit are ignored, so the
        /// whole list comes back in one call.
        /// </summary>
        protected override Task<List<BoxPlatzArtikel>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstance<IBoxPlatzService>().FindBoxByArtikel(
                CancellationTokenSource.Token, ArtikelId);
        }
    }
}

/*
 * Keeps the keyword handling of FindArtikelByArtikelSpeicherServiceRequest but asks the service
 * only for the articles of LieferantKey.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class FindLieferantenArtikelServiceRequest : FindArtikelByArtikelSpeicherServiceRequest,
        IFindLieferantenArtikelServiceRequest
    {
        public FindLieferantenArtikelServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc/>
        public int LieferantKey { get; set; }

        /// <inheritdoc/>
        protected override System.Threading.Tasks.Task<System.Collections.Generic.List<Artikel>> FetchList(int offset,
            int limit)
        {
            // LieferantKey is read only here, and setting it calls no ParameterChanged. As in the
            // base class, offset and limit are not forwarded.
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()
                ?.FindLieferantenArtikel(CancellationTokenSource.Token, LieferantKey, SearchKeyword);
        }
    }
}

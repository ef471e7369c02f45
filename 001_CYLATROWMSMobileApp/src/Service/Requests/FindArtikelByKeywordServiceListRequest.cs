/*
 * Fetches articles that match a trimmed keyword from IArtikelService in pages of five, with
 * IsAppendEnabled switched on.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class FindArtikelByKeywordServiceListRequest : ServiceListRequest<Artikel>,
        IFindArtikelByKeywordServiceListRequest
    {
        private string searchKeyword;

        public FindArtikelByKeywordServiceListRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            Limit = 5;
            IsAppendEnabled = true;
        }

        /// <inheritdoc />
        public string SearchKeyword
        {
            get => searchKeyword;
            set
            {
                // Trimming comes before Set, so an edit that only adds or removes surrounding
                // whitespace counts as no change and does not call ParameterChanged.
                if (Set(ref searchKeyword, value?.Trim()))
                {
                    ParameterChanged();
                }
            }
        }

        /// <inheritdoc />
        protected override System.Threading.Tasks.Task<System.Collections.Generic.List<Artikel>> FetchList(int offset,
            int limit)
        {
            // Unlike the ArtikelSpeicher lookup, offset and limit are forwarded, so the paging
            // happens in the service call.
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()
                 ?.FindArtikelBySearchKeyWord(CancellationTokenSource.Token, SearchKeyword, offset, limit);
        }
    }
}

/*
 * Looks up articles by a trimmed keyword through IArtikelService.FindArtikelByArtikelSpeicher and
 * exposes the results as ArtikelList.
 */
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class FindArtikelByArtikelSpeicherServiceRequest : ServiceListRequest<Artikel>,
        IFindArtikelByArtikelSpeicherServiceRequest<Artikel>
    {
        private string keyword;

        public FindArtikelByArtikelSpeicherServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <inheritdoc/>
        public string SearchKeyword
        {
            get => keyword;
            set
            {
                // Trimming happens before Set, so " abc " after "abc" counts as no change and
                // ParameterChanged is not called.
                if (Set(ref keyword, value?.Trim()))
                {
                    ParameterChanged();
                }
            }
        }

        /// <summary>
        /// Returns ResultList itself, so bindings see its later changes.
        /// </summary>
        public ObservableCollection<Artikel> ArtikelList => ResultList;

        /// <inheritdoc/>
        protected override System.Threading.Tasks.Task<System.Collections.Generic.List<Artikel>> FetchList(int offset,
            int limit)
        {
            // The base's offset and limit are not passed to the service; only the token and the
            // keyword are.
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()
                ?.FindArtikelByArtikelSpeicher(CancellationTokenSource.Token, SearchKeyword);
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    /// <summary>
    /// Pages 5 articles with their condition at a time; the base class merges MHD/batch rows of an
    /// article that continues across pages.
    /// </summary>
    public class FindArtikelWithZustandAufWarenLagerPlatzServiceRequest :
        ArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelWithZustandAufWarenLagerPlatzItem>,
        IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest
    {
        private string searchKeyword;
        public FindArtikelWithZustandAufWarenLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 5;
        }

        /// <inheritdoc />
        public string SearchKeyword
        {
            get => searchKeyword;
            set => Set(ref searchKeyword, value?.Trim());
        }

        /// <summary>
        /// Each read builds a new collection copied from ResultList.
        /// </summary>
        public ObservableCollection<ArtikelWithZustandAufWarenLagerPlatzItem> ArtikelList => new ObservableCollection<ArtikelWithZustandAufWarenLagerPlatzItem>(ResultList);

        /// <inheritdoc/>
        public int WarenLagerPlatzId { get; set; }

        /// <inheritdoc />
        protected override System.Threading.Tasks.Task<List<ArtikelWithZustandAufWarenLagerPlatzItem>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()
                ?.GetAllArtikelWithZustandAufWarenLagerPlatz(CancellationTokenSource.Token, WarenLagerPlatzId, SearchKeyword, offset, limit);
        }
    }
}

/*
 * Pages through the open items of one order with Limit set to 5, optionally narrowed by a search
 * keyword, through the article service.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class OffenePositionenDerBestellungServiceRequest : ServiceListRequest<ArtikelFromBestellung>, IOffenePositionenDerBestellungServiceRequest
    {
        private int bestellungId;

        private string searchKeyWord;

        public OffenePositionenDerBestellungServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 5;
        }

        public string SearchKeyword
        {
            get => searchKeyWord;
            set
            {
                // Trimming happens before the comparison, so "  abc" and "abc" count as the same
                // keyword and trigger no ParameterChanged. A null value stays null.
                if (Set(ref searchKeyWord, value?.Trim()))
                {
                    ParameterChanged();
                }
            }
        }

        public int BestellungId
        {
            get => bestellungId;
            set
            {
                // ParameterChanged fires only when Set reports a different id, so assigning the
                // same order again does not trigger it.
                if (Set(ref bestellungId, value))
                {
                    ParameterChanged();
                }
            }
        }

        /// <summary>
        /// Each read builds a new collection from ResultList at that moment, so a collection
        /// returned earlier does not follow later result changes.
        /// </summary>
        public ObservableCollection<ArtikelFromBestellung> ArtikelList => new ObservableCollection<ArtikelFromBestellung>(ResultList);

        /// <summary>
        /// Arguments follow the service's order: order id, keyword, then offset and limit.
        /// </summary>
        protected override Task<List<ArtikelFromBestellung>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IArtikelService>()?.FindAllOpenArtikelFromBestellung(CancellationTokenSource.Token, BestellungId,
            SearchKeyword, offset, limit);
    }
}

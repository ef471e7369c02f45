/*
 * Pages through the open items across a supplier's open orders with Limit set to 5 and an optional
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
    public class OffenePositionenDesLieferantenServiceRequest : ServiceListRequest<ArtikelFromBestellung>, IOffenePositionenDesLieferantenServiceRequest
    {
        private int lieferantId;

        private string searchKeyWord;

        public OffenePositionenDesLieferantenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 5;
        }

        public string SearchKeyword
        {
            get => searchKeyWord;
            set
            {
                // The keyword is stored as given, without the trimming
                // OffenePositionenDerBestellungServiceRequest applies, so " abc" and "abc" differ
                // and both reach the service.
                if (Set(ref searchKeyWord, value))
                {
                    ParameterChanged();
                }
            }
        }

        public int LieferantId
        {
            get => lieferantId;
            set
            {
                // Only a different supplier id triggers ParameterChanged, based on the result of
                // Set.
                if (Set(ref lieferantId, value))
                {
                    ParameterChanged();
                }
            }
        }

        /// <summary>
        /// Builds a fresh copy of ResultList on every read. The returned collection does not follow
        /// later result changes.
        /// </summary>
        public ObservableCollection<ArtikelFromBestellung> ArtikelList => new ObservableCollection<ArtikelFromBestellung>(ResultList);

        /// <summary>
        /// The supplier id and keyword come before the paging values offset and limit.
        /// </summary>
        protected override Task<List<ArtikelFromBestellung>> FetchList(int offset, int limit) => 
            ServiceProvider.GetInstanceOrNull<IArtikelService>()?.FindAllOpenArtikelFromOpenBestellungenByLieferanten(CancellationTokenSource.Token, LieferantId, SearchKeyword, offset, limit);
    }
}

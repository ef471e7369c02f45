/*
 * Loads the articles on a Nachschubliste from IArtikelService.GetAllArtikelAufNachschubliste,
 * using the five values set by the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Nachschubliste;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Nachschub
{
    public class GetAllArtikelAufNachschublisteServiceRequest : ServiceListRequest<ArtikelAufNachschubliste>,
                                                                IGetAllArtikelAufNachschublisteServiceRequest
    {
        public GetAllArtikelAufNachschublisteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// All five values are read when FetchList runs, so a change takes effect on the next
        /// fetch.
        /// </summary>
        public MobileNachschublisteType Type { get; set; }
        public NachschubSortierung Sortierung { get; set; }
        public SortDirection Direction { get; set; }
        public bool FiFo { get; set; }
        public int StartPlatz { get; set; }

        /// <summary>
        /// The arguments go in the order Type, StartPlatz, Sortierung, Direction, FiFo, which
        /// differs from the declaration order. offset and limit are not forwarded, so one call
        /// returns the whole list.
        /// </summary>
        protected override Task<List<ArtikelAufNachschubliste>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()?.GetAllArtikelAufNachschubliste(CancellationTokenSource.Token, Type, StartPlatz, Sortierung, Direction, FiFo);
        }
    }
}

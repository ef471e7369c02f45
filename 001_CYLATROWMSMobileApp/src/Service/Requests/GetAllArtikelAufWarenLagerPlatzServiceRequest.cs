/*
 * Pages through the entries for one PlatzId, optionally filtered by a trimmed keyword, five per
 * page with IsAppendEnabled on. Merging batch lists across page boundaries comes from
 * ArtikelAufPlatzMitMhdChargenServiceListRequest.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAllArtikelAufWarenLagerPlatzServiceRequest:
        ArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelAufPlatzMitMhdChargen>,
        IGetAllArtikelAufWarenLagerPlatzServiceRequest
    {
        private string searchKeyword;
        public GetAllArtikelAufWarenLagerPlatzServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 5;
        }

        /// <inheritdoc />
        public string SearchKeyword
        {
            get => searchKeyword;
            set
            {
                // Unlike the other keyword requests, this setter ignores Set's result and calls no
                // ParameterChanged. The new keyword is read by the next FetchList call.
                Set(ref searchKeyword, value?.Trim());
            }
        }

        /// <summary>
        /// Each read builds a new collection copied from ResultList, so a reference held by a
        /// caller does not follow later appends.
        /// </summary>
        public ObservableCollection<ArtikelAufPlatzMitMhdChargen> ArtikelList => new ObservableCollection<ArtikelAufPlatzMitMhdChargen>(ResultList);

        /// <inheritdoc/>
        public int PlatzId { get; set; }

        /// <inheritdoc />
        protected override System.Threading.Tasks.Task<List<ArtikelAufPlatzMitMhdChargen>> FetchList(int offset, int limit)
        {
            // PlatzId, the keyword, offset and limit all go to the service. PlatzId is a plain
            // property, so it must be set before fetching.
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()
                ?.GetAllArtikelAufWarenLagerPlatz(CancellationTokenSource.Token, PlatzId, SearchKeyword, offset, limit);
        }
    }
}

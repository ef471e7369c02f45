/*
 * Pages through the ArtikelInBox entries for one PlatzId, five per page with IsAppendEnabled on.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    public class GetAllArtikelInBoxServiceRequest: ServiceListRequest<ArtikelInBox>, 
        IGetAllArtikelInBoxServiceRequest
    {
        private int platzId;
        public GetAllArtikelInBoxServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            Limit = 5;
            IsAppendEnabled = true;
        }

        /// <inheritdoc />
        public int PlatzId
        {
            get => platzId;
            set
            {
                // Every assignment, even of the same number, stores the value, calls
                // ParameterChanged and then Refresh, in that order. Setting PlatzId alone
                // therefore both signals the change and refreshes.
                platzId = value;
                ParameterChanged();
                Refresh();
            }
        }

        /// <inheritdoc />
        protected override System.Threading.Tasks.Task<List<ArtikelInBox>> FetchList(int offset, int limit)
        {
            return ServiceProvider.GetInstanceOrNull<IArtikelService>()?.GetAllArtikelInBox(CancellationTokenSource.Token,
                PlatzId, offset, limit);
        }
    }
}

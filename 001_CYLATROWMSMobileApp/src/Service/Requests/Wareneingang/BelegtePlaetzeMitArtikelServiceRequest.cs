/*
 * Pages through the occupied storage places suggested for one article, ten per page, via
 * ILagerPlatzService.GetAllAssignedWarenLagerPlatz; the paging itself lives in ServiceListRequest.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class BelegtePlaetzeMitArtikelServiceRequest : ServiceListRequest<WarenLagerPlatzVorschlag>,
        IBelegtePlaetzeMitArtikelServiceRequest
    {
        private int artikelId;

        public BelegtePlaetzeMitArtikelServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            // Appending on with pages of 10: Refresh asks for offset 0, the first Append for
            // offset 10.
            IsAppendEnabled = true;
            Limit = 10;
        }

        public int ArtikelId
        {
            get => artikelId;
            set
            {
                if (Set(ref artikelId, value))
                {
                    // A new article cancels running fetches and clears the list; the caller must
                    // Refresh to load it.
                    ParameterChanged();
                }
            }
        }

        protected override Task<List<WarenLagerPlatzVorschlag>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                .GetInstanceOrNull<ILagerPlatzService>()
                ?.GetAllAssignedWarenLagerPlatz(CancellationTokenSource.Token, ArtikelId, offset, limit);
        }
    }
}

/*
 * Pages through empty storage places suggested for one article, ten per page, via
 * ILagerPlatzService.GetAllEmptyWarenLagerPlatz, using the paging of ServiceListRequest.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang
{
    public class LeerePlaetzeFuerArtikelServiceRequest : ServiceListRequest<WarenLagerPlatzVorschlag>,
        ILeerePlaetzeFuerArtikelServiceRequest
    {
        private int artikelId;

        /// <inheritdoc />
        public LeerePlaetzeFuerArtikelServiceRequest(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            IsAppendEnabled = true;
            // Pages of 10: a first page of 10 suggestions enables Append, which then asks for
            // offset 10.
            Limit = 10;
        }

        public int ArtikelId
        {
            get => artikelId;
            set
            {
                if (Set(ref artikelId, value))
                {
                    // A new article cancels running fetches and clears the suggestions; a
                    // following Refresh loads those for the new id.
                    ParameterChanged();
                }
            }
        }

        protected override Task<List<WarenLagerPlatzVorschlag>> FetchList(int offset, int limit)
        {
            return ServiceProvider
                .GetInstanceOrNull<ILagerPlatzService>()
                ?.GetAllEmptyWarenLagerPlatz(CancellationTokenSource.Token, ArtikelId, offset, limit);
        }
    }
}

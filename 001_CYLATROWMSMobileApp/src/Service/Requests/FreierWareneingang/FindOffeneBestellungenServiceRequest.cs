using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <summary>
    /// Loads all open orders of the supplier given by LieferanktKey in one call; offset and limit
    /// are ignored.
    /// </summary>
    public class FindOffeneBestellungenServiceRequest : ServiceListRequest<LieferantenBestellung>, IFindOffeneBestellungenServiceRequest
    {
        public FindOffeneBestellungenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public int LieferanktKey { get; set; }

        protected override Task<List<LieferantenBestellung>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstanceOrNull<IBestellungService>()
                ?.FindOffeneBestellungen(CancellationTokenSource.Token, LieferanktKey);
    }
}

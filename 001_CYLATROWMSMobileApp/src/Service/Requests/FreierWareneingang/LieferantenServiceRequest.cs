using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang
{
    /// <summary>
    /// Paged list of all suppliers; ten per page, and each page is appended to the list.
    /// </summary>
    public class LieferantenServiceRequest : ServiceListRequest<Lieferant>, ILieferantenServiceRequest
    {
        public LieferantenServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
            IsAppendEnabled = true;
            Limit = 10;
        }

        protected override Task<List<Lieferant>> FetchList(int offset, int limit)
            => ServiceProvider.GetInstanceOrNull<ILieferantService>()
                ?.GetLieferanten(CancellationTokenSource.Token, offset, limit);
    }
}

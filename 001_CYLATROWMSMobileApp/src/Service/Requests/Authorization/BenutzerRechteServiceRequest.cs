using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Loads the permissions of the logged-in user in one call; offset and limit are ignored.
    /// </summary>
    public class BenutzerRechteServiceRequest : ServiceListRequest<Berechtigung>, IBenutzerRechteServiceRequest
    {
        public BenutzerRechteServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        protected override Task<List<Berechtigung>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IUserService>()?.GetBenutzerRechte(CancellationTokenSource.Token);
    }
}

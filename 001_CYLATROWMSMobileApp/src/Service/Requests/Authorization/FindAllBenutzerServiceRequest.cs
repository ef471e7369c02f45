/*
 * Loads the user list through the user service's FindAllBenutzer. The offset and limit the base
 * passes in are dropped, so every call returns the whole list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Authorization
{
    /// <summary>
    /// Loads all users in one call; offset and limit are ignored.
    /// </summary>
    public class FindAllBenutzerServiceRequest : ServiceListRequest<Benutzer>, IFindAllBenutzerServiceRequest
    {
        public FindAllBenutzerServiceRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// When no user service can be resolved, ?. returns null in place of a task.
        /// </summary>
        protected override Task<List<Benutzer>> FetchList(int offset, int limit) =>
            ServiceProvider.GetInstanceOrNull<IUserService>()?.FindAllBenutzer(CancellationTokenSource.Token);
    }
}

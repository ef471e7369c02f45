/*
 * Declares the session calls of the data layer: login with name and password, checking an existing
 * authorization, logout, listing users and reading permissions.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Data.Services
{
    using System.Threading;
    using System.Threading.Tasks;

    public interface IUserService
    {
        Task<SessionInfo> Login(CancellationToken cancellationToken, string loginName, string password);

        /// <summary>
        /// Needs no credentials and yields the same SessionInfo type as Login.
        /// </summary>
        Task<SessionInfo> Authorized(CancellationToken cancellationToken);

        Task<bool> Logout(CancellationToken cancellationToken);
        
        Task<List<Benutzer>> FindAllBenutzer(CancellationToken cancellationToken);

        /// <summary>
        /// Takes no user argument, only the token.
        /// </summary>
        Task<List<Berechtigung>> GetBenutzerRechte(CancellationToken cancellationToken);
    }
}

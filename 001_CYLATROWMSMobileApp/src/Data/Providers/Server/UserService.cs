/*
 * Handles session and user data. Login and the authorization check go through dedicated REST
 * client calls whose JSON reply is turned into a SessionInfo by a local helper, logout returns the
 * client's result as it is, and the user and rights lists use the shared GET-and-map helper.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.Authorization;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class UserService : RestClientService, IUserService
    {
        public UserService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public async Task<SessionInfo> Login(CancellationToken cancellationToken, string loginName, string password)
        {
            // The credentials go to the client's own login call rather than to a URL built here; a
            // null reply gives a null SessionInfo.
            var result = await RestClient.Login(cancellationToken, loginName, password);
            return DeserializeSessionInfo(result);
        }
        
        public async Task<SessionInfo> Authorized(CancellationToken cancellationToken)
        {
            // Uses the same deserialization path as Login, so a null reply likewise yields null.
            var result = await RestClient.Authorized(cancellationToken);
            return DeserializeSessionInfo(result);
        }

        public Task<bool> Logout(CancellationToken cancellationToken)
        {
            return RestClient.Logout(cancellationToken);
        }

        public Task<List<Benutzer>> FindAllBenutzer(CancellationToken cancellationToken)
        {
            var url = "benutzer";
            return GetList<Benutzer, MobileBenutzerDto>(cancellationToken, url);
        }

        public Task<List<Berechtigung>> GetBenutzerRechte(CancellationToken cancellationToken)
        {
            var url = "rechte";
            return GetList<Berechtigung, BerechtigungDto>(cancellationToken, url);
        }

        /// <summary>
        /// Applies the base GetObject null rules to a reply that comes from Login or Authorized
        /// rather than from a plain GET: a null reply or null DTO gives null, otherwise the DTO is
        /// mapped.
        /// </summary>
        private SessionInfo DeserializeSessionInfo(string result)
        {
            MobileSessionInfoDto dtoObject = null;
            if (result != null)
            {
                dtoObject = JsonConvert.DeserializeObject<MobileSessionInfoDto>(result);
            }

            if (dtoObject != null)
            {
                return DataMapper.Map<SessionInfo>(dtoObject);
            }

            return null;
        }
    }
}

/*
 * Answers login, session check, logout, user listing and permission requests from the local data
 * provider, each wrapped in the base class's delayed task. Login stores the user name and a fixed
 * token in settings. Authorized accepts only that token together with a user who is still known.
 * Logout clears just the token. Successful Login and Authorized both return a SessionInfo built
 * from the permission tiers plus licences and options taken from other local services resolved
 * through the service provider.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class UserService : Service, IUserService
    {
        #region Fields
        private readonly ILogger logger;
        private readonly Core.IServiceProvider serviceProvider;
        #endregion

        #region Constructors
        public UserService(IDataProvider dataProvider, CYLATRO.WMS.MobileApp.Service.ISettingsData settingsData, ILocalizationProvider localizationProvider, Core.IServiceProvider serviceProvider, ILogger logger) : base(dataProvider, settingsData, localizationProvider)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }
        #endregion

        #region IUserService
        public Task<SessionInfo> Login(CancellationToken cancellationToken, string loginName, string password)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // The login name must exist among the users (exact Equals) and the password must
                // equal a fixed literal; failure yields null rather than an exception. The name is
                // stored before GetSessionInfo runs so the permissions reflect the new user.
                if (DataProvider.Users.Any(u => u.LoginName.Equals(loginName)) && password == "pass")
                {
                    SettingsData.SetCurrentMobileServerLastLoginUserName(loginName);
                    SettingsData.SetCurrentMobileServerToken("FakeToken");
                    // The version is written only when an application-info service is registered
                    // and returns a string; otherwise the stored version stays as it was.
                    var technicalVersion = serviceProvider.GetInstanceOrNull<Core.IApplicationInfo>()?.GetTechnicalVersion();
                    if (technicalVersion is string version)
                    {
                        SettingsData.SetCurrentMobileServerVersion(version);
                    }
                    logger.Log($"{nameof(UserService)}.{nameof(Login)} {loginName} succeeded");
                    return GetSessionInfo();
                }
                else
                {
                    logger.Log($"{nameof(UserService)}.{nameof(Login)} {loginName} not found");
                }
                return null;
            });
        }

        public Task<SessionInfo> Authorized(CancellationToken cancellationToken)
        {
            return DelayedTask(cancellationToken, () =>
            {
                if (SettingsData.CurrentMobileServer?.Token == "FakeToken")
                {
                    // A token left from a user who no longer exists clears both name and token, so
                    // later checks fail too. The log line runs after the clearing and shows no
                    // name.
                    if (DataProvider.GetUser(CurrentUserName()) == null)
                    {
                        SettingsData.SetCurrentMobileServerLastLoginUserName(null);
                        SettingsData.SetCurrentMobileServerToken(null);
                        logger.Log($"{nameof(UserService)}.{nameof(Authorized)} Token exists but {CurrentUserName()} not known");
                        return null;
                    }

                    logger.Log($"{nameof(UserService)}.{nameof(Authorized)} succeeded");
                    return GetSessionInfo();
                }
                else
                {
                    logger.Log($"{nameof(UserService)}.{nameof(Authorized)} token of {SettingsData.CurrentMobileServer?.Name} invalid");
                }
                return null;
            });
        }

        public Task<bool> Logout(CancellationToken cancellationToken)
        {
            return DelayedTask(cancellationToken, () =>
            {
                logger.Log($"{nameof(UserService)}.{nameof(Logout)} succeeded");
                // The last login user name is kept; only the token goes, which makes Authorized
                // return null afterwards.
                SettingsData.SetCurrentMobileServerToken(null);
                return true;
            });
        }

        public Task<List<Benutzer>> FindAllBenutzer(CancellationToken cancellationToken)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // An empty user set makes CheckResult throw NotFoundException inside the task, so
                // the caller gets a faulted task instead of an empty list.
                var list = DataProvider.Users.Select(b => (Benutzer)b).ToList();
                CheckResult(list);
                return list;
            });
        }

        public Task<List<CYLATRO.WMS.MobileApp.Model.Berechtigung>> GetBenutzerRechte(CancellationToken cancellationToken)
        {
            // Passes the base class's parameterless method group, so the same name-based tiers
            // apply.
            return DelayedTask(cancellationToken, GetBenutzerRechte);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Licences and options are null when the resolved services are not the concrete local
        /// LizenzService and WarenLagerService types, because of the `as` casts.
        /// </summary>
        private SessionInfo GetSessionInfo()
        {
            var list = GetBenutzerRechte();
            return new SessionInfo
            {
                BenutzerRechte = list.Select(b => (Berechtigung.MobileRechtKey)b.Key).ToList(),
                Lizenzen = (serviceProvider.GetInstance<ILizenzService>() as LizenzService)?.GetLizenzen(),
                Optionen = (serviceProvider.GetInstance<IWarenLagerService>() as WarenLagerService)?.GetOptionen()
            };
        }
        #endregion
    }
}

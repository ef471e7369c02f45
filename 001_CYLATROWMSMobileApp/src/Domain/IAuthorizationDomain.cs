/*
 * Declares the app-wide login state: login by name and password or by authorization token, logout,
 * and connectivity tracking. Outcomes arrive through events, not return values.
 */
using CYLATRO.WMS.MobileApp.Model.Benutzer;

namespace CYLATRO.WMS.MobileApp.Domain
{
    using System;

    public interface IAuthorizationDomain
    {
        event Action<bool> OnAuthorizationIsInProgressChanged;
        event Action<bool> OnConnectivityChanged;
        event Action<Exception> OnAuthorizationByTokenFailed;
        event Action<Exception> OnLoginFailed;
        event Action OnAuthorizationSucceeded;
        event Action<Exception> OnLogoutFailed;
        event Action OnLogoutSucceeded;

        IUserState UserState { get; }
        bool AuthorizationIsInProgress { get; }
        /// <summary>
        /// Two update intervals are kept, one for active and one for inactive connectivity.
        /// </summary>
        int ConnectivityActiveUpdateInterval { get; set; }
        int ConnectivityInactiveUpdateInterval { get; set; }
        bool ConnectivityActive { get; }

        /// <summary>
        /// Login, LoginByAuthorizationToken and Logout return void, so callers learn the outcome
        /// only from the events above.
        /// </summary>
        void Login(string loginName, string password);

        void LoginByAuthorizationToken();

        void Logout();

        /// <summary>
        /// Passes the app's sleep and resume lifecycle into this domain.
        /// </summary>
        void OnSleep();
        void OnResume();
    }
}

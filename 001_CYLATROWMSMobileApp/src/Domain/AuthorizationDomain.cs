/*
 * Coordinates login, token re-authorization and logout through three service requests, and keeps
 * the session alive by re-running the token request on a timer. Login, LoginByAuthorizationToken
 * and Logout each stop pending work before starting their one request. Results come back through
 * the IsRefreshingChanged, Succeeded and ThrewException handlers wired in the constructor. A
 * returned SessionInfo is copied into UserState and the next token refresh is scheduled after
 * ConnectivityActiveUpdateInterval. A non-unauthorized token error while logged in marks
 * connectivity inactive and retries after ConnectivityInactiveUpdateInterval. The pending refresh
 * hangs on one CancellationTokenSource shared under lockObject, which OnSleep cancels and OnResume
 * reschedules.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Implements IAuthorizationDomain; the two boolean properties use ObservableObject.Set, and
    /// its boolean result gates the matching events.
    /// </summary>
    public sealed class AuthorizationDomain : ObservableObject, IAuthorizationDomain
    {
        /// <summary>
        /// Guards every read and replacement of cancellationTokenSource, which is used both by
        /// callers and by the Task.Delay continuation on another thread.
        /// </summary>
        private readonly object lockObject = new object ();
        private readonly IUserService userService;
        private readonly ISettingsData settingsData;
        private readonly ILogger logger;
        /// <summary>
        /// Set by Login and LoginByAuthorizationToken and cleared by LoginFinished after use.
        /// Timer-driven token refreshes therefore find it null and only update the session data.
        /// </summary>
        private string loginNameInProcess;
        /// <summary>
        /// Controls the single pending delayed refresh; it is null after CancelTokenSource and
        /// replaced each time a refresh is scheduled.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private bool connectivityActive = true;
        private bool authorizationIsInProgress;
        /// <summary>
        /// UTC time the last SessionInfo was applied; OnResume measures the elapsed time from it.
        /// </summary>
        private DateTime sessionInfoTimestamp = DateTime.MinValue;

        public AuthorizationDomain(
            IUserState userState,
            IUserService userService,
            IAuthorizationByTokenServiceRequest authorizationByTokenServiceRequest,
            ILoginServiceRequest loginServiceRequest,
            ILogoutServiceRequest logoutServiceRequest,
            ISettingsData settingsData,
            ILogger logger)
        {
            // Intervals in milliseconds: 60000 between refreshes while connected, 5000 between
            // retries after a connectivity failure.
            ConnectivityActiveUpdateInterval = 60000;
            ConnectivityInactiveUpdateInterval = 5000;

            this.userService = userService ?? throw new ArgumentNullException(nameof(userService));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

            UserState = userState ?? throw new ArgumentNullException(nameof(userState));
            AuthorizationByTokenServiceRequest = authorizationByTokenServiceRequest ?? throw new ArgumentNullException(nameof(authorizationByTokenServiceRequest));
            LoginServiceRequest = loginServiceRequest ?? throw new ArgumentNullException(nameof(loginServiceRequest));
            LogoutServiceRequest = logoutServiceRequest ?? throw new ArgumentNullException(nameof(logoutServiceRequest));
            // Every handler attached here is detached in Dispose; keep both lists matching so the
            // requests hold no reference to this instance afterwards.
            AuthorizationByTokenServiceRequest.OnIsRefreshingChanged += AuthorizationByTokenOnIsRefreshingChanged;
            LoginServiceRequest.OnIsRefreshingChanged += LoginIsRefreshingChanged;
            LogoutServiceRequest.OnIsRefreshingChanged += LogoutOnIsRefreshingChanged;

            AuthorizationByTokenServiceRequest.OnSucceeded += AuthorizationByTokenSucceeded;
            LoginServiceRequest.OnSucceeded += LoginSucceeded;
            LogoutServiceRequest.OnSucceeded += LogoutSucceeded;
            AuthorizationByTokenServiceRequest.OnThrewException += AuthorizationByTokenThrewException;
            LoginServiceRequest.OnThrewException += LoginThrewException;
            LogoutServiceRequest.OnThrewException += LogoutThrewException;
        }

        public event Action<bool> OnAuthorizationIsInProgressChanged;
        public event Action<bool> OnConnectivityChanged;
        public event Action<Exception> OnAuthorizationByTokenFailed;
        public event Action<Exception> OnLoginFailed;
        public event Action OnAuthorizationSucceeded;
        public event Action<Exception> OnLogoutFailed;
        public event Action OnLogoutSucceeded;

        public IUserState UserState { get; }

        public bool ConnectivityActive
        {
            get => connectivityActive;
            private set
            {
                if (Set(ref connectivityActive, value))
                {
                    OnConnectivityChanged?.Invoke(value);
                }
            }
        }

        public bool AuthorizationIsInProgress
        {
            get => authorizationIsInProgress;
            private set
            {
                if (Set(ref authorizationIsInProgress, value))
                {
                    OnAuthorizationIsInProgressChanged?.Invoke(value);
                }
            }
        }

        public int ConnectivityActiveUpdateInterval { get; set; }

        public int ConnectivityInactiveUpdateInterval { get; set; }

        public IAuthorizationByTokenServiceRequest AuthorizationByTokenServiceRequest { get; }

        public ILoginServiceRequest LoginServiceRequest { get; }

        public ILogoutServiceRequest LogoutServiceRequest { get; }

        /// <summary>
        /// Creates a source on demand when the field is null. The lock keeps this from interleaving
        /// with CancelTokenSource setting the field to null.
        /// </summary>
        private CancellationTokenSource CancellationTokenSource
        {
            get
            {
                lock (lockObject)
                {
                    return cancellationTokenSource ?? (cancellationTokenSource = new CancellationTokenSource());
                }
            }
        }

        public void Dispose()
        {
            AuthorizationByTokenServiceRequest.OnIsRefreshingChanged -= AuthorizationByTokenOnIsRefreshingChanged;
            LoginServiceRequest.OnIsRefreshingChanged -= LoginIsRefreshingChanged;
            LogoutServiceRequest.OnIsRefreshingChanged -= LogoutOnIsRefreshingChanged;
            AuthorizationByTokenServiceRequest.OnSucceeded -= AuthorizationByTokenSucceeded;
            LoginServiceRequest.OnSucceeded -= LoginSucceeded;
            LogoutServiceRequest.OnSucceeded -= LogoutSucceeded;
            AuthorizationByTokenServiceRequest.OnThrewException -= AuthorizationByTokenThrewException;
            LoginServiceRequest.OnThrewException -= LoginThrewException;
            LogoutServiceRequest.OnThrewException -= LogoutThrewException;
        }

        /// <summary>
        /// Stops earlier requests and the pending timer before sending the credentials; the name
        /// waits in loginNameInProcess until LoginFinished applies it.
        /// </summary>
        public void Login(string loginName, string password)
        {
            CancelRequests();
            loginNameInProcess = loginName;
            LoginServiceRequest.Username = loginName;
            LoginServiceRequest.Passwort = password;
            LoginServiceRequest.Refresh();
        }

        public void LoginByAuthorizationToken()
        {
            logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LoginByAuthorizationToken)}");
            CancelRequests();
            // No name is set on the token request, so the name applied on success is the last
            // login name saved for the current mobile server.
            loginNameInProcess = settingsData.CurrentMobileServer.LastLoginUserName;
            AuthorizationByTokenServiceRequest.Refresh();
        }

        public void Logout()
        {
            logger.Log($"{nameof (AuthorizationDomain)}.{nameof (Logout)}");
            CancelRequests();
            LogoutServiceRequest.Refresh();
        }

        public void OnSleep()
        {
            logger.Log($"{nameof (AuthorizationDomain)}.{nameof (OnSleep)}");
            // Only the timer is cancelled; requests already running continue and their handlers
            // still run.
            CancelTokenSource();
        }

        public void OnResume()
        {
            logger.Log($"{nameof (AuthorizationDomain)}.{nameof (OnResume)}");
            RefreshSessionInfoOnResume();
        }

        private void RefreshSessionInfoOnResume()
        {
            // Nothing is scheduled for a user who is not logged in.
            if (!UserState.IsLoggedIn)
            {
                return;
            }

            // Example: with the 60000 ms interval and 45000 ms since the last SessionInfo, the
            // refresh waits 15000 ms; after 70000 ms, Math.Max clamps the delay to 0 and it runs
            // at once.
            var diffInMilliseconds = (int) (DateTime.UtcNow - sessionInfoTimestamp).TotalMilliseconds;
            var millisecondsToNextUpdate = Math.Max(0, ConnectivityActiveUpdateInterval - diffInMilliseconds);
            RefreshSessionInfoAfterDelay(millisecondsToNextUpdate);
        }

        private void AuthorizationByTokenSucceeded()
        {
            // A successful call with a null result goes down the token failure path, which may
            // clear the stored token.
            if (AuthorizationByTokenServiceRequest.Result != null)
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (AuthorizationByTokenSucceeded)} with result");
                LoginFinished(AuthorizationByTokenServiceRequest.Result);
            }
            else
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (AuthorizationByTokenSucceeded)} without result");
                AuthorizationByTokenFailed(null);
            }
        }

        private void LoginSucceeded()
        {
            if (LoginServiceRequest.Result != null)
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LoginSucceeded)} with result");
                LoginFinished(LoginServiceRequest.Result);
            }
            else
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LoginSucceeded)} without result");
                // A null result raises OnLoginFailed with no exception; unlike the token path, the
                // stored token is not touched.
                OnLoginFailed?.Invoke(null);
            }
        }

        /// <summary>
        /// Shared success path for interactive login, token login and the periodic refresh.
        /// </summary>
        private void LoginFinished(SessionInfo sessionInfo)
        {
            logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LoginFinished)} {loginNameInProcess}");
            UserState.Rechte = sessionInfo.BenutzerRechte;
            UserState.Lizenzen = sessionInfo.Lizenzen;
            UserState.Options = sessionInfo.Optionen;
            settingsData.SetCurrentMobileServerUserContactDetails(sessionInfo.BenutzerContactDetails);

            // Only the first result after Login or LoginByAuthorizationToken logs the user in and
            // raises OnAuthorizationSucceeded. Later periodic results update rights, licences and
            // options without it.
            if (loginNameInProcess != null)
            {
                UserState.Login(loginNameInProcess);
                loginNameInProcess = null;
                OnAuthorizationSucceeded?.Invoke();
            }

            // The timestamp is recorded before rescheduling so OnResume can compute how much of
            // the interval remains.
            sessionInfoTimestamp = DateTime.UtcNow;
            ConnectivityActive = true;
            RefreshSessionInfoAfterDelay(ConnectivityActiveUpdateInterval);
        }

        /// <summary>
        /// Cancels any earlier schedule and creates a new source, so at most one delayed refresh is
        /// pending.
        /// </summary>
        private void RefreshSessionInfoAfterDelay(int interval)
        {
            CancellationToken cancellationToken;

            lock (lockObject)
            {
                cancellationTokenSource?.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
                cancellationToken = CancellationTokenSource.Token;
            }

            Task.Delay(interval, cancellationToken)
                .ContinueWith(
                    t =>
                    {
                        if (t.IsCanceled)
                        {
                            return;
                        }

                        // Checked again under the lock because CancelTokenSource may have
                        // cancelled the source or set it to null after the delay completed.
                        lock (lockObject)
                        {
                            if (cancellationTokenSource == null)
                            {
                                return;
                            }

                            if (cancellationTokenSource.IsCancellationRequested)
                            {
                                return;
                            }
                        }

                        // A logout in the meantime ends the refresh cycle.
                        if (!UserState.IsLoggedIn)
                        {
                            return;
                        }

                        logger.Log($"{nameof (AuthorizationDomain)}.{nameof (RefreshSessionInfoAfterDelay)}");
                        // The request's Succeeded or ThrewException handler schedules the next
                        // refresh again, which makes this a repeating cycle.
                        AuthorizationByTokenServiceRequest.Refresh();
                    }, cancellationToken);
        }

        private void LogoutSucceeded()
        {
            // Result is a boolean here; false raises OnLogoutFailed with no exception and leaves
            // UserState logged in.
            if (LogoutServiceRequest.Result)
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LogoutSucceeded)} with result");
                UserState.Logout();
                OnLogoutSucceeded?.Invoke();
            }
            else
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (LogoutSucceeded)} without result");
                OnLogoutFailed?.Invoke(null);
            }
        }

        /// <summary>
        /// Called from all three IsRefreshing handlers. The value is derived from the current state
        /// of every request, not from the one that changed.
        /// </summary>
        private void UpdateAuthorizationIsInProgress()
        {
            // While the token is refreshing after the user was already logged out, authorization counts as in progress.
            if (AuthorizationByTokenServiceRequest.IsRefreshing && !UserState.IsLoggedIn)
            {
                AuthorizationIsInProgress = true;

                return;
            }

            // Login and logout count as in progress whether or not a user is logged in, unlike the
            // token request above.
            if (LoginServiceRequest.IsRefreshing)
            {
                AuthorizationIsInProgress = true;
                return;
            }

            if (LogoutServiceRequest.IsRefreshing)
            {
                AuthorizationIsInProgress = true;
                return;
            }

            // The setter raises its event only on a change, so repeated false results stay silent.
            AuthorizationIsInProgress = false;
        }

        private void LogoutOnIsRefreshingChanged(bool isRefreshing)
        {
            // The isRefreshing argument is not needed because all three requests are read again.
            UpdateAuthorizationIsInProgress();
        }

        private void LoginIsRefreshingChanged(bool isRefreshing)
        {
            UpdateAuthorizationIsInProgress();
        }

        private void AuthorizationByTokenOnIsRefreshingChanged(bool isRefreshing)
        {
            UpdateAuthorizationIsInProgress();
        }

        private void LogoutThrewException(Exception exception)
        {
            logger.Log(exception, $"{nameof (AuthorizationDomain)}.{nameof (LogoutThrewException)}");
            OnLogoutFailed?.Invoke(exception);
        }

        private void LoginThrewException(Exception exception)
        {
            logger.Log(exception, $"{nameof (AuthorizationDomain)}.{nameof (LoginThrewException)}");
            OnLoginFailed?.Invoke(exception);
        }

        private void AuthorizationByTokenThrewException(Exception exception)
        {
            logger.Log(exception, $"{nameof (AuthorizationDomain)}.{nameof (AuthorizationByTokenThrewException)}");
            // Example: a logged-in user gets a network error, so connectivity becomes inactive and
            // a retry follows in 5000 ms with no failure event. An UnauthorizedException, or any
            // error while logged out, goes to AuthorizationByTokenFailed.
            if (UserState.IsLoggedIn && exception?.GetType() != typeof(UnauthorizedException))
            {
                ConnectivityActive = false;
                RefreshSessionInfoAfterDelay(ConnectivityInactiveUpdateInterval);
            }
            else
            {
                AuthorizationByTokenFailed(exception);
            }
        }

        private void AuthorizationByTokenFailed(Exception exception)
        {
            // The token is cleared only while nobody is logged in, e.g. during
            // LoginByAuthorizationToken before UserState.Login. A logged-in user keeps it and only
            // the event fires.
            if (!UserState.IsLoggedIn)
            {
                logger.Log($"{nameof (AuthorizationDomain)}.{nameof (AuthorizationByTokenFailed)} SetCurrentMobileServerToken(null)");
                settingsData.SetCurrentMobileServerToken(null);
            }
            OnAuthorizationByTokenFailed?.Invoke(exception);
        }

        private void CancelRequests()
        {
            // Connectivity is reset to active before a new login, token login or logout, so an
            // earlier failure state does not carry over.
            ConnectivityActive = true;
            CancelTokenSource();
            AuthorizationByTokenServiceRequest.Cancel();
            LoginServiceRequest.Cancel();
            LogoutServiceRequest.Cancel();
        }

        private void CancelTokenSource()
        {
            lock (lockObject)
            {
                cancellationTokenSource?.Cancel();
                // Setting null makes a pending continuation return, and the
                // CancellationTokenSource property creates a fresh source on its next use.
                cancellationTokenSource = null;
            }
        }
    }
}

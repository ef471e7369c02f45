/*
 * Bridges the authorization domain's events to the UI. It shows a progress dialog while
 * authorization runs and a cancellable connectivity dialog while a logged-in user has no
 * connectivity. It navigates to the dashboard or startup page as login and logout succeed or fail.
 * Failures without an exception object become localized alerts, while failures with one go to the
 * exception handler. All handlers are attached to the domain and its user state in the constructor
 * and detached in Dispose.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Core
{
    public sealed class AuthorizationController : IAuthorizationController
    {
        /// <summary>
        /// The two identifiers let each progress dialog be queried and dismissed independently of
        /// the other.
        /// </summary>
        private const string ProgressDialogId = "AuthorizationProgress";
        private const string ConnectivityDialogId = "AuthorizationConnectivity";
        
        private readonly IProgressService progressService;
        private readonly IApplicationController applicationController;
        private readonly IExceptionHandler exceptionHandler;
        private readonly IAlertService alertService;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ILogger logger;
        
        /// <summary>
        /// Arguments are checked for null before the domain is stored and its events subscribed, so
        /// a failed check leaves no handlers attached.
        /// </summary>
        public AuthorizationController(IAuthorizationDomain authorizationDomain, IProgressService progressService, IApplicationController applicationController, IExceptionHandler exceptionHandler, IAlertService alertService, ILocalizationProvider localizationProvider, ILogger logger)
        {
            this.progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
            this.applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            this.exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            this.alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            
            AuthorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));
            AuthorizationDomain.OnAuthorizationIsInProgressChanged += AuthorizationAuthorizationIsInProgressChanged;
            AuthorizationDomain.OnConnectivityChanged += AuthorizationOnConnectivityChanged;
            AuthorizationDomain.OnAuthorizationByTokenFailed += AuthorizationByTokenFailed;
            AuthorizationDomain.OnLoginFailed += AuthorizationLoginFailed;
            AuthorizationDomain.OnAuthorizationSucceeded += AuthorizationSucceeded;
            AuthorizationDomain.OnLogoutFailed += AuthorizationLogoutFailed;
            AuthorizationDomain.OnLogoutSucceeded += AuthorizationLogoutSucceeded;
            AuthorizationDomain.UserState.PropertyChanged += UserState_PropertyChanged;
        }

        public IAuthorizationDomain AuthorizationDomain { get; }

        public void Dispose()
        {
            if (AuthorizationDomain != null)
            {
                AuthorizationDomain.OnAuthorizationIsInProgressChanged -= AuthorizationAuthorizationIsInProgressChanged;
                AuthorizationDomain.OnConnectivityChanged -= AuthorizationOnConnectivityChanged;
                AuthorizationDomain.OnAuthorizationByTokenFailed -= AuthorizationByTokenFailed;
                AuthorizationDomain.OnLoginFailed -= AuthorizationLoginFailed;
                AuthorizationDomain.OnAuthorizationSucceeded -= AuthorizationSucceeded;
                AuthorizationDomain.OnLogoutFailed -= AuthorizationLogoutFailed;
                AuthorizationDomain.OnLogoutSucceeded -= AuthorizationLogoutSucceeded;
                AuthorizationDomain.UserState.PropertyChanged -= UserState_PropertyChanged;
            }
        }

        /// <summary>
        /// Shows the dialog when authorization starts and the dialog is not already visible. Every
        /// other notification, including a start while the dialog is shown, schedules a check 100
        /// ms later. That check dismisses the dialog only if authorization is no longer in
        /// progress, so a request that ends while another begins within 100 ms keeps the dialog
        /// open.
        /// </summary>
        private void AuthorizationAuthorizationIsInProgressChanged(bool isInProgress)
        {
            if (isInProgress && !progressService.IsShowingProgress(ProgressDialogId))
            {
                progressService.Show(ProgressDialogId);
            }
            else
            {
                // Do not cancel the progress immediately because it might have been shown by a previous request.
                Task.Delay(100).ContinueWith(t =>
                {
                    // Read again after the delay instead of using isInProgress, so the latest
                    // state decides.
                    if (!AuthorizationDomain.AuthorizationIsInProgress)
                    {
                        progressService.Dismiss(ProgressDialogId);
                    }
                });
            }
        }

        private void AuthorizationOnConnectivityChanged(bool active)
        {
            UpdateConnectivityProgressVisibility();
        }

        /// <summary>
        /// A token failure while logged in is reported as an error. When no user is logged in, it
        /// sends the app back to startup instead.
        /// </summary>
        private void AuthorizationByTokenFailed(Exception exception)
        {
            if (AuthorizationDomain.UserState.IsLoggedIn)
            {
                exceptionHandler.HandleException(exception);
            }
            else
            {
                applicationController.NavigateToStartup();
            }
        }

        private void AuthorizationSucceeded()
        {
            logger.Log($"{nameof(AuthorizationController)}.{nameof(AuthorizationSucceeded)}");
            applicationController.NavigateToDashboard();
        }

        private void AuthorizationLogoutSucceeded()
        {
            logger.Log($"{nameof(AuthorizationController)}.{nameof(AuthorizationLogoutSucceeded)}");
            applicationController.NavigateToStartup();
        }

        /// <summary>
        /// Whatever the failure, the local user state is logged out and the app returns to startup,
        /// so the user does not stay signed in locally.
        /// </summary>
        private void AuthorizationLogoutFailed(Exception exception)
        {
            logger.Log(exception, $"{nameof(AuthorizationController)}.{nameof(AuthorizationLogoutFailed)}");
            if (exception == null)
            {
                DisplayInvalidLogoutAlert();
            }
            else
            {
                exceptionHandler.HandleException(exception);
            }

            AuthorizationDomain.UserState.Logout();
            applicationController.NavigateToStartup();
        }
        
        /// <summary>
        /// Guarded so that repeated connectivity changes do not open a second dialog.
        /// </summary>
        private void ShowConnectivityProgress()
        {
            if (progressService.IsShowingProgress(ConnectivityDialogId))
            {
                return;
            }

            var text = localizationProvider.Localize("ConnectivityError_Progress_Text");
            var cancel = localizationProvider.Localize("ConnectivityError_Progress_Cancel");
            // Pressing the cancel button calls ConnectivityErrorAlertCancelled.
            progressService.Show(ConnectivityDialogId, text, cancel, ConnectivityErrorAlertCancelled);
        }
        
        private void DismissConnectivityProgress()
        {
            if (progressService.IsShowingProgress(ConnectivityDialogId))
            {
                progressService.Dismiss(ConnectivityDialogId);
            }
        }
        
        /// <summary>
        /// Login state decides whether the connectivity dialog may show, so a change to IsLoggedIn
        /// re-evaluates it.
        /// </summary>
        private void UserState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(AuthorizationDomain.UserState.IsLoggedIn)))
            {
                UpdateConnectivityProgressVisibility();
            }
        }

        /// <summary>
        /// The dialog is visible only while a user is logged in and connectivity is inactive.
        /// Losing connectivity while logged in shows it, and logging out or regaining connectivity
        /// hides it.
        /// </summary>
        private void UpdateConnectivityProgressVisibility()
        {
            if (AuthorizationDomain.ConnectivityActive || !AuthorizationDomain.UserState.IsLoggedIn)
            {
                DismissConnectivityProgress();
            }
            else
            {
                ShowConnectivityProgress();
            }
        }

        /// <summary>
        /// Cancelling closes the dialog and requests a logout from the domain. The logout success
        /// or failure handlers then navigate to startup.
        /// </summary>
        private void ConnectivityErrorAlertCancelled()
        {
            DismissConnectivityProgress();
            AuthorizationDomain.Logout();
        }
        
        /// <summary>
        /// Unlike a failed logout, a failed login leaves navigation unchanged.
        /// </summary>
        private void AuthorizationLoginFailed(Exception exception)
        {
            logger.Log(exception, $"{nameof(AuthorizationController)}.{nameof(AuthorizationLoginFailed)}");
            if (exception == null)
            {
                DisplayInvalidLoginAlert();
            }
            else
            {
                exceptionHandler.HandleException(exception);
            }
        }

        private void DisplayInvalidLoginAlert()
        {
            alertService.DisplayAlert(
                localizationProvider.Localize("login_invalid_alert_title"),
                localizationProvider.Localize("login_invalid_alert_message"),
                localizationProvider.Localize("login_invalid_alert_close_button"));
        }

        private void DisplayInvalidLogoutAlert()
        {
            alertService.DisplayAlert(
                localizationProvider.Localize("Logout_invalid_alert_title"),
                localizationProvider.Localize("Logout_invalid_alert_message"),
                localizationProvider.Localize("Logout_invalid_alert_close_button"));
        }
    }
}

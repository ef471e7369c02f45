/*
 * Shows one- or two-button alerts. Each call first writes the title, message and button captions
 * to the logger, then hands the display work to the presenter through the main-thread dispatcher.
 * All three constructor arguments are checked for null up front.
 */
using System;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class AlertService : IAlertService
    {
        private readonly IAlertPresenter presenter;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly ILogger logger;

        public AlertService(IAlertPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            this.presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void DisplayAlert(string title, string message, string cancel, Action cancelAction = null)
        {
            // Logging runs on the calling thread before dispatching, so the log entry comes ahead
            // of the display work.
            logger.Log($"Alert {title}: {message} [{cancel}]");
            mainThreadDispatcher.Invoke(() => presenter.DisplayAlert(title, message, cancel, cancelAction));
        }

        public void DisplayAlert(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction = null)
        {
            // Both captions appear bracketed in the log, e.g. title Save, message Discard? with OK
            // and Cancel logs "Alert Save: Discard? [OK] [Cancel]".
            logger.Log($"Alert {title}: {message} [{accept}] [{cancel}]");
            mainThreadDispatcher.Invoke(() => presenter.DisplayAlert(title, message, accept, acceptAction, cancel, cancelAction));
        }
    }
}

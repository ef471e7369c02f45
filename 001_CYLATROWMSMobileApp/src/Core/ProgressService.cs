/*
 * Shows and dismisses a single progress indicator, remembering the identifier of the last Show
 * call so only a matching identifier can dismiss it. All state is that one string field; a later
 * Show overwrites it, so an earlier caller's Dismiss then does nothing. Presenter calls go through
 * the main thread dispatcher.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ProgressService : IProgressService
    {
        private readonly IProgressPresenter presenter;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly ILogger logger;
        private string currentIdentifier;

        public ProgressService(IProgressPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger)
        {
            this.presenter = presenter ?? throw new System.ArgumentNullException(nameof(presenter));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new System.ArgumentNullException(nameof(mainThreadDispatcher));
            this.logger = logger ?? throw new System.ArgumentNullException(nameof(logger));
        }

        public void Show(string identifier, string text = null, string cancel = null, System.Action cancelAction = null)
        {

            logger.Log($"Show progress {identifier}");
            // Overwritten even while another progress is showing; the presenter is simply asked to
            // show again.
            currentIdentifier = identifier;

            mainThreadDispatcher.Invoke(() =>
            {
                presenter.Show(text, cancel, cancelAction);
            });
        }

        public void Dismiss(string identifier)
        {
            if (IsShowingProgress(identifier))
            {
                logger.Log($"Dismiss progress {identifier}");
                currentIdentifier = null;

                mainThreadDispatcher.Invoke(() =>
                {
                    presenter.Dismiss();
                });
            }
        }

        public bool IsShowingProgress(string identifier)
        {
            // A null current identifier yields false; otherwise string equality decides, so after
            // Show("a"), IsShowingProgress("a") is true and IsShowingProgress("b") is false.
            return currentIdentifier?.Equals(identifier) ?? false;
        }
    }
}

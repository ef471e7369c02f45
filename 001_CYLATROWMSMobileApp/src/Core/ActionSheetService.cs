/*
 * Shows an action sheet by handing the title and buttons to an injected presenter through the
 * injected main-thread dispatcher, so callers need not be on the UI thread themselves.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ActionSheetService : IActionSheetService
    {
        private readonly IActionSheetPresenter presenter;

        private readonly IMainThreadDispatcher mainThreadDispatcher;

        public ActionSheetService(IActionSheetPresenter presenter, IMainThreadDispatcher mainThreadDispatcher)
        {
            this.presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
        }

        public void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
        {
            // The presenter call is wrapped in a lambda so that it runs inside the dispatcher's
            // Invoke rather than directly on the caller's thread.
            mainThreadDispatcher.Invoke(() => presenter.DisplayActionSheet(title, cancelButton, destructionButton, additionalButtons));
        }
    }
}

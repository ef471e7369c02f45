/*
 * Shows and closes popups by resolving a page container from the navigation service's page
 * registry and handing it to the popup presenter. Popup view models are kept on a stack, so a
 * close always removes the most recently shown one, last in first out. Both operations log first
 * and then do their work inside the main thread dispatcher, so the stack is only changed within
 * dispatched actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class PopupService : IPopupService
    {
        private readonly IPopupPresenter presenter;
        private readonly INavigationService navigationService;
        private readonly IMainThreadDispatcher mainThreadDispatcher;
        private readonly ILogger logger;
        private readonly Stack<BaseViewModel> popupViewModels;

        public PopupService(IPopupPresenter presenter, IMainThreadDispatcher mainThreadDispatcher, ILogger logger, INavigationService navigationService)
        {
            this.presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            popupViewModels = new Stack<BaseViewModel>();
        }

        /// <summary>
        /// Displayd ein neues Popup.
        /// </summary>
        /// <param name="pageKey">Der Key wie die View registriert ist.</param>
        /// <param name="viewModel">Das ViewModel welches an die View gegeben werden soll.</param>
        public void DisplayPopup(string pageKey, BaseViewModel viewModel)
        {
            logger.Log($"Popup {pageKey}: wird angezeigt");
            mainThreadDispatcher.Invoke(() =>
             {
                 var page = navigationService.GetPageByKey(pageKey, viewModel);
                 // Pushes the view model read back from the container rather than the argument, so
                 // the stack holds what the page was given.
                 popupViewModels.Push(page.CoreViewModel);
                 presenter.DisplayPopup(page, pageKey);
             });
        }

        /// <summary>
        /// Schließt das aktuelle Popup
        /// </summary>
        public void ClosePopup()
        {
            logger.Log("Popup: wird geschlossen");
            mainThreadDispatcher.Invoke(() =>
            {
                // With no popup tracked, a close request does nothing, so extra closes are
                // ignored.
                if (popupViewModels.Any())
                {
                    // Disposes the popped view model before the presenter closes its view; a null
                    // entry skips disposal but still closes.
                    popupViewModels.Pop()?.Dispose();
                    presenter.ClosePopup();
                }
            });
        }
    }
}

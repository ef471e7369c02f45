/*
 * Declares page navigation for the app, extending page registration from IPageMapper with a stack
 * of pages tied to process controllers. NavigateTo returns a Guid for the new page, which GoBackTo
 * later takes to return there. GoBack pops a count of pages instead, one by default.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface INavigationService : IPageMapper
    {
        event Action<IProcessController> OnProcessControllerRemoved;
        BaseViewModel CurrentNavigationTarget { get; }
        DateTime LastNavigationTime { get; }

        IViewModelContainer GetPageByKey(string pageKey, BaseViewModel viewModel);
        /// <summary>
        /// replaceRoot defaults to false and insertAfterPageId to null, so a plain call neither
        /// replaces the root nor names a page to insert after.
        /// </summary>
        Guid NavigateTo(IProcessController processController,
                        string pageKey,
                        BaseViewModel viewModel,
                        bool replaceRoot = false,
                        Guid? insertAfterPageId = null);
        void GoBack(int count = 1);
        bool GoBackTo(Guid pageId);
        BaseViewModel GetCurrentViewModel();
        Guid GetCurrentViewModelId();
        IProcessController GetCurrentProcessController();
        bool IsMenuOverlayPresented();
        bool CanGoBack();
        string GetPrevTitle();
        void Reset();
        bool ContainsViewModel(BaseViewModel viewModel);
    }
}

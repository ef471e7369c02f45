/*
 * Navigation over view model containers: set a root page, show a page while optionally removing
 * earlier ones (default 0), go back by a count (default 1), and open, close, toggle or query the
 * menu overlay.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IViewModelContainerPresenter
    {
        void SetRootPage(IViewModelContainer container);
        void ShowPage(IViewModelContainer container, int pagesToRemoveBefore = 0);
        void GoBack(int count = 1);

        bool IsMenuOverlayPresented();
        void OpenMenu();
        void CloseMenu();
        void ToggleMenu();

        void Reset();
    }
}

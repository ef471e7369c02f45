/*
 * Presents a popup container under a page key, closes it, and exposes the current popup view
 * model.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IPopupPresenter
    {
        BaseViewModel CurrendPopupPageViewModel { get; }
        void DisplayPopup(IViewModelContainer viewModelpage, string pageKey);
        void ClosePopup();
    }
}

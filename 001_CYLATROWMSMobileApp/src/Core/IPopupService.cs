/*
 * Shows a popup chosen by page key with its view model, and closes it.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IPopupService
    {
        void DisplayPopup(string pageKey, BaseViewModel viewModel);
        void ClosePopup();
    }
}

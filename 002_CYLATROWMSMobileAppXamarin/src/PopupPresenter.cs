/*
 * Shows and closes popup pages through the Rg.Plugins.Popup navigation stack. It remembers the
 * view model of the popup last shown, so that view model's appearing hook runs before the push and
 * its disappearing hook runs on close.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Rg.Plugins.Popup.Services;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class PopupPresenter : IPopupPresenter
    {
        public BaseViewModel CurrendPopupPageViewModel { get; private set; }
        
        public void DisplayPopup(IViewModelContainer viewModelpage, string pageKey)
        {
            // Containers that are not a ViewModelPopupPage are ignored without error.
            if (viewModelpage is ViewModelPopupPage page)
            {
                CurrendPopupPageViewModel = page.CoreViewModel;
                CurrendPopupPageViewModel.OnAppearing();

                PopupNavigation.Instance.PushAsync(page);
            }
        }

        public void ClosePopup()
        {
            CurrendPopupPageViewModel?.OnDisappearing();
            CurrendPopupPageViewModel = null;
            // An empty popup stack is never popped, so when nothing is shown a close only clears
            // the stored view model.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }
    }
}

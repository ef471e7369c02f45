// Stand-in for Rg.Plugins.Popup.Services.PopupNavigation (Rg.Plugins.Popup): one stack of popup
// pages for the app. A pushed page is attached to the application, so its resources resolve, and
// gets its Appearing; a removed page gets its Disappearing and is detached. No rendering.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        private static readonly PopupStackNavigation instance = new PopupStackNavigation();

        public static IPopupNavigation Instance => instance;

        private class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> popupStack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => popupStack;

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                popupStack.Add(page);
                page.Parent = Application.Current;
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                if (popupStack.Count > 0)
                {
                    Remove(popupStack[popupStack.Count - 1]);
                }
                return Task.CompletedTask;
            }

            public void Remove(PopupPage page)
            {
                if (popupStack.Remove(page))
                {
                    page.SendDisappearing();
                    page.Parent = null;
                }
            }
        }
    }
}

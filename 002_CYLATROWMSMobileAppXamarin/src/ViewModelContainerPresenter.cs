/*
 * Drives page navigation for the view model layer. It casts each container to a Xamarin.Forms Page
 * and places it in a navigation page, which serves as the detail of one shared master-detail menu
 * page. Setting a root rebuilds the navigation page and wires the size and menu events, while
 * ShowPage pushes a page or swaps pages beneath the top. Each navigation call closes the menu
 * overlay afterwards. Window size changes are copied into the application info service, and the
 * keyboard is hidden whenever the menu opens.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard;
using System;
using System.Drawing;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class ViewModelContainerPresenter : IViewModelContainerPresenter
    {
        private readonly App app;

        public ViewModelContainerPresenter(App app)
        {
            this.app = app ?? throw new ArgumentNullException(nameof(app));
        }

        public void SetRootPage(IViewModelContainer container)
        {
            // The cast throws InvalidCastException if the container is not a Page.
            var page = (Page)container;
            SetRootPage(page);
            CloseMasterPage();
        }

        public async void ShowPage(IViewModelContainer container, int pagesToRemoveBefore = 0)
        {
            Page page = (Page)container;

            // With no navigation page yet, the first page shown becomes the root instead of being
            // pushed.
            if (app.NavigationPage == null)
            {
                SetRootPage(page);
            }
            else if (pagesToRemoveBefore > 0)
            {
                INavigation navigation = app.NavigationPage.Navigation;
                // Trace with stack [A,B,C,D] and pagesToRemoveBefore 2: C is found and P is
                // inserted before it, giving [A,B,P,C,D]. GoBack(2) then removes C and pops D,
                // leaving [A,B,P].
                Page beforePage = navigation.NavigationStack[navigation.NavigationStack.Count - pagesToRemoveBefore];

                navigation.InsertPageBefore(page, beforePage);

                GoBack(pagesToRemoveBefore);
            }
            else
            {
                // Push animation is turned on for iOS only.
                bool animated = Device.RuntimePlatform == Device.iOS;
                await app.NavigationPage.PushAsync(page, animated);
            }

            CloseMasterPage();
        }

        public void GoBack(int count = 1)
        {
            INavigation navigation = app.NavigationPage.Navigation;

            // The loop runs count minus one times, each time removing and disposing the page just
            // beneath the top. The final PopAsync then removes the top page, so count pages leave
            // in all. A count of 0 or 1 only pops.
            for (int i = 1; i < count; i++)
            {
                Page beforePage = navigation.NavigationStack[navigation.NavigationStack.Count - 2];
                navigation.RemovePage(beforePage);

                if (beforePage is IViewModelContainer beforeContainer)
                {
                    beforeContainer.Dispose();
                }
            }

            navigation.PopAsync();
        }

        public bool IsMenuOverlayPresented()
        {
            return app?.MasterDetailPage?.IsPresented ?? false;
        }

        public void OpenMenu()
        {
            if (app?.MasterDetailPage != null)
            {
                app.MasterDetailPage.IsPresented = true;
            }
        }

        public void CloseMenu()
        {
            CloseMasterPage();
        }

        public void ToggleMenu()
        {
            if (IsMenuOverlayPresented())
            {
                CloseMenu();
            }
            else
            {
                OpenMenu();
            }
        }

        public void Reset()
        {
        }

        private void SetRootPage(Page page)
        {
            if (app.NavigationPage != null)
            {
                // Detaching from the old navigation page stops it from reporting sizes after it
                // has been replaced.
                app.NavigationPage.SizeChanged -= NavigationPage_SizeChanged;
            }

            app.NavigationPage = new CustomNavigationPage(page);
            app.NavigationPage.SizeChanged += NavigationPage_SizeChanged;

            // The master-detail page is built once, with the menu page as its master; later root
            // changes only swap its Detail. Swiping to open the menu is turned off on iOS.
            if (app.MasterDetailPage == null)
            {
                MenuViewModel menuViewModel = app.GetServiceProvider().GetInstance<Core.IApplicationController>().MenuViewModel;
                var swipeEnabled = Device.RuntimePlatform != Device.iOS;

                if (app.MasterDetailPage != null)
                {
                    app.MasterDetailPage.IsPresentedChanged -= MenuPresentedChanged;
                }

                app.MasterDetailPage = new MasterDetailPage
                {
                    Master = new MenuPage { CoreViewModel = menuViewModel },
                    Detail = app.NavigationPage,
                    MasterBehavior = MasterBehavior.Popover,
                    IsGestureEnabled = swipeEnabled
                };

                app.MasterDetailPage.IsPresentedChanged += MenuPresentedChanged;
            }
            else
            {
                app.MasterDetailPage.Detail = app.NavigationPage;
            }

            app.MainPage = app.MasterDetailPage;

            //Android bug - keyboard appears after login
            if (Device.RuntimePlatform == Device.Android && page is DashboardPage)
            {
                // The hide request waits 500 ms and is skipped when no keyboard visibility service
                // is registered.
                System.Threading.Tasks.Task.Delay(500).ContinueWith(t =>
                {
                    ServiceProvider.Instance.GetInstanceOrNull<IKeyboardVisibilityChanger>()?.HideKeyboard();
                });
            }
        }

        private void NavigationPage_SizeChanged(object sender, EventArgs e)
        {
            NavigationPage navigationPage = app.NavigationPage;
            if (navigationPage == null) return;

            IApplicationInfo applicationInfo = ServiceProvider.Instance.GetInstance<IApplicationInfo>();
            if (applicationInfo == null) return;

            // Sizes are truncated to whole units, so 411.7 by 683.9 becomes 411 by 683.
            applicationInfo.WindowSize = new System.Drawing.Size((int)navigationPage.Width, (int)navigationPage.Height);
        }

        private void MenuPresentedChanged(object sender, EventArgs e)
        {
            if (app.MasterDetailPage.IsPresented)
            {
                ServiceProvider.Instance.GetInstanceOrNull<IKeyboardVisibilityChanger>()?.HideKeyboard();
            }
        }

        private void CloseMasterPage()
        {
            if (app.MasterDetailPage != null)
            {
                app.MasterDetailPage.IsPresented = false;
            }
        }
    }
}

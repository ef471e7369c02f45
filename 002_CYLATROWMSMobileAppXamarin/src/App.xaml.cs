/*
 * Loads the application's XAML at runtime and builds a control template that places each templated
 * page's content in a right-side drawer. The drawer's content and open state come from the page's
 * OverlayContent and IsOverlayVisible properties.
 */
using System.Runtime.CompilerServices;
using CYLATRO.WMS.MobileApp.Core;
using Telerik.XamarinForms.Primitives;
using Telerik.XamarinForms.Primitives.SideDrawer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public partial class App : Application, IMobileClientConsumer
    {
         void __InitComponentRuntime ()
        {
         this.LoadFromXaml (typeof(App));
        }

        private static ControlTemplate CreateOverlayPageTemplate()
        {
            return new ControlTemplate(() =>
            {
                // The drawer is 400 units wide, pushes in from the right over 0.2 seconds and
                // ignores swipes. The ContentPresenter shows the page's own content underneath.
                var sideDrawer = new RadSideDrawer
                {
                    DrawerLength = 400d,
                    AreGesturesEnabled = false,
                    DrawerLocation = SideDrawerLocation.Right,
                    DrawerTransitionType = SideDrawerTransitionType.Push,
                    DrawerTransitionDuration = 0.2,
                    MainContent = new ContentPresenter()
                };
                sideDrawer.SetBinding(RadSideDrawer.DrawerContentProperty, new TemplateBinding("OverlayContent", BindingMode.OneWay));
                // TwoWay, so a change to the drawer's open state is written back to
                // IsOverlayVisible and the page and drawer stay in sync.
                sideDrawer.SetBinding(RadSideDrawer.IsOpenProperty, new TemplateBinding("IsOverlayVisible", BindingMode.TwoWay));
                return sideDrawer;
            });
        }
    }
}

/*
 * Menu page whose layout comes from compiled XAML, built on the shared view-model page base.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ViewModelContentPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }
        protected override bool ShouldLogNavigationFinished()
        {
            // Always answers false to the base class's navigation-finished logging check.
            return false;
        }
    }
}

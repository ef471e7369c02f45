/*
 * Code-behind for a build-time-compiled XAML page whose only work is loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ViewModelContentPage {
        public DashboardPage() {
            // Must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}

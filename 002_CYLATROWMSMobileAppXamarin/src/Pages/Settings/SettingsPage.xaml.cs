/*
 * Code-behind for a page whose constructor only builds the layout declared in its XAML, compiled
 * ahead of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ViewModelContentPage
    {
        public SettingsPage()
        {
            // Creates the controls declared in the matching XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}

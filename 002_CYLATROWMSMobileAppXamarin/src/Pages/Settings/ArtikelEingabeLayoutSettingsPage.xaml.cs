/*
 * Code-behind for a compiled-XAML settings page whose constructor only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEingabeLayoutSettingsPage
    {
        public MengenEingabeLayoutSettingsPage ()
        {
            InitializeComponent ();
        }
    }
}

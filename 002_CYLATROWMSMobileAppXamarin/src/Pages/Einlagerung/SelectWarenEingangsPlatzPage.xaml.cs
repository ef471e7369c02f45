/*
 * Code-behind for a XAML page compiled at build time, adding no logic beyond loading its markup.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectWarenEingangsPlatzPage : ViewModelContentPage
    {
        public SelectWarenEingangsPlatzPage()
        {
            // Builds the controls declared in the XAML; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}

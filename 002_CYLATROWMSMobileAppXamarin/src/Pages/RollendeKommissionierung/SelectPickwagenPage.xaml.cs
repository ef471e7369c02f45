/*
 * Code-behind for a XAML page compiled at build time; the constructor only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPickwagenPage : ViewModelContentPage
    {
        public SelectPickwagenPage()
        {
            // Creates the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

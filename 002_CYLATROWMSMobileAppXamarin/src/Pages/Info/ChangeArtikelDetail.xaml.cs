/*
 * Code-behind for a popup page whose constructor only builds the layout compiled from its XAML.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeArtikelDetail : ViewModelPopupPage
    {
        public ChangeArtikelDetail()
        {
            // Creates the XAML-declared controls, so named elements are unavailable before this
            // call.
            InitializeComponent();
        }
    }
}

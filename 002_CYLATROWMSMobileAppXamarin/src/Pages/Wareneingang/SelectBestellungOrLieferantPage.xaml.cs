/*
 * Code-behind for a XAML page whose markup is compiled at build time and loaded on construction.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {
        public SelectBestellungOrLieferantPage()
        {
            // Builds the controls declared in the XAML; named elements are null until this call.
            InitializeComponent();
        }
    }
}

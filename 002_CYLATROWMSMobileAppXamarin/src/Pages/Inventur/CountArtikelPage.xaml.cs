/*
 * Code-behind for a XAML-compiled page; its constructor only loads the layout declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountArtikelPage : ViewModelContentPage
    {
        public CountArtikelPage()
        {
            // Builds the controls from the paired XAML file; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a page whose XAML layout is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage : ViewModelContentPage
    {
        public SelectLagerPlatzPage()
        {
            // Builds the page's controls from the XAML.
            InitializeComponent();
        }
    }
}

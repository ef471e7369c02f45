/*
 * Constructs the page, whose XAML is compiled at build time, from its markup.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundsPage
    {
        public SoundsPage()
        {
            // Builds the layout declared in the page's XAML.
            InitializeComponent();
        }
    }
}

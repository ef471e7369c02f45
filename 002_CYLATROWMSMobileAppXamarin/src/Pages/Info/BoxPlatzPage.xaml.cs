/*
 * Code-behind for a XAML page deriving from ViewModelContentPage; it only loads its compiled
 * markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxPlatzPage : ViewModelContentPage
    {
        public BoxPlatzPage()
        {
            // Creates the controls declared in the page's XAML, which is compiled at build time.
            InitializeComponent();
        }
    }
}

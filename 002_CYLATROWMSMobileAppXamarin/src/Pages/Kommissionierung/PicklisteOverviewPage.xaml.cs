/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup on top of
 * ViewModelContentPage.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PicklisteOverviewPage : ViewModelContentPage
    {
        public PicklisteOverviewPage()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}

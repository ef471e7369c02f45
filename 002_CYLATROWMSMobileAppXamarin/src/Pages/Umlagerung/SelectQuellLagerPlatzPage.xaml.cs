/*
 * Code-behind for a page whose layout is declared in XAML; it adds no logic to
 * ViewModelContentPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerPlatzPage : ViewModelContentPage
    {
        public SelectQuellLagerPlatzPage()
        {
            // Builds the controls declared in XAML; without it the page shows none of them.
            InitializeComponent();
        }
    }
}

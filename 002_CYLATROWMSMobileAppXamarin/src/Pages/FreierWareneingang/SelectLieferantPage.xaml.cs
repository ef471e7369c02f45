/*
 * Code-behind for a XAML page compiled at build time; the constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLieferantPage : ViewModelContentPage
    {
        public SelectLieferantPage()
        {
            // Controls declared in the XAML are created here, so they are unavailable before this
            // call.
            InitializeComponent();
        }
    }
}

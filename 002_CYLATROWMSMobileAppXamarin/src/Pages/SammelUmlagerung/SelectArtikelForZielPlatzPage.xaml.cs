/*
 * Code-behind only; the page's layout and view-model bindings are defined in the compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelForZielPlatzPage : ViewModelContentPage
    {
        public SelectArtikelForZielPlatzPage()
        {
            InitializeComponent();
        }
    }
}

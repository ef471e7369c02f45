/*
 * Code-behind for a page whose layout and view-model bindings come entirely from its compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelForUmlagerungsPlatzPage : ViewModelContentPage
    {
        public SelectArtikelForUmlagerungsPlatzPage()
        {
            InitializeComponent();
        }
    }
}

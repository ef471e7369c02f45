/*
 * Code-behind for a page whose content and bindings come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        public SelectArtikelPage()
        {
            InitializeComponent();
        }
    }
}

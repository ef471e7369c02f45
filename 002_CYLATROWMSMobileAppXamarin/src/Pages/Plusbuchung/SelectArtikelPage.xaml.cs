using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectArtikelPage : ViewModelContentPage
    {
        public SelectArtikelPage()
        {
            // Creates the XAML bindings; Title and the article entry fill only once BindingContext is set.
            InitializeComponent();
        }
    }
}

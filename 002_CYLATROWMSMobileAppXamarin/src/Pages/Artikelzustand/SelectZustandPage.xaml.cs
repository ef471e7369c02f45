/*
 * Code-behind for a page whose layout and bindings come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZustandPage : ViewModelContentPage
    {
        public SelectZustandPage()
        {
            InitializeComponent();
        }
    }
}

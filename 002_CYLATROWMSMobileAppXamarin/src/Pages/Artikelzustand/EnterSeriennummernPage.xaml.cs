/*
 * Code-behind for a compiled XAML page deriving from ViewModelContentPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterSeriennummernPage : ViewModelContentPage
    {
        public EnterSeriennummernPage()
        {
            // Builds the XAML-declared controls; they stay null until this call runs.
            InitializeComponent();
        }
    }
}

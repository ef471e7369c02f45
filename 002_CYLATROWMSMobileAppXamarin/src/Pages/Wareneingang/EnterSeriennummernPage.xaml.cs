/*
 * Code-behind for a XAML-compiled Xamarin.Forms page that only builds its declared UI.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterSeriennummernPage : ViewModelContentPage
    {
        public EnterSeriennummernPage()
        {
            // Creates the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}

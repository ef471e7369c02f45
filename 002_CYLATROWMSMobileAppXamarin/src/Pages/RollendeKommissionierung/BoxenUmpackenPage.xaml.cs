/*
 * Code-behind for a XAML-compiled page deriving from ViewModelContentPage; its constructor loads
 * the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxenUmpackenPage : ViewModelContentPage
    {
        public BoxenUmpackenPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}

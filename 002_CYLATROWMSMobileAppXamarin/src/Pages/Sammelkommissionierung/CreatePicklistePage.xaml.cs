/*
 * Code-behind for a compiled XAML page based on ViewModelContentPage; its constructor only loads
 * the markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreatePicklistePage : ViewModelContentPage
    {
        public CreatePicklistePage()
        {
            // Creates the controls declared in the XAML, which are unset until this call runs.
            InitializeComponent();
        }
    }
}

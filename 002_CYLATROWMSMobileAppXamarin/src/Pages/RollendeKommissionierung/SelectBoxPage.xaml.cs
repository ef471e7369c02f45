/*
 * Code-behind for a page built on ViewModelContentPage; its constructor only loads the XAML
 * layout, which is compiled at build time.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBoxPage : ViewModelContentPage
    {     
        public SelectBoxPage()
        {
            // Builds the controls declared in the XAML; named elements are unset until this call
            // returns.
            InitializeComponent();
        }
    }
}

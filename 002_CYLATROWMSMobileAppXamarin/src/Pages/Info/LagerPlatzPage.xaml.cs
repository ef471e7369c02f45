/*
 * Code-behind for a compiled XAML page deriving from ViewModelContentPage; it only loads its
 * markup.
 */
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LagerPlatzPage : ViewModelContentPage
    {
        public LagerPlatzPage()
        {
            // Builds the controls declared in the XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}

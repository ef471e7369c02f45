/*
 * Code-behind for a XAML page compiled at build time; its constructor only loads the layout.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectUmlagerungsPlatzPage : ViewModelContentPage
    {
        public SelectUmlagerungsPlatzPage()
        {
            // Builds the controls declared in XAML, so they exist only after this call.
            InitializeComponent();
        }
    }
}

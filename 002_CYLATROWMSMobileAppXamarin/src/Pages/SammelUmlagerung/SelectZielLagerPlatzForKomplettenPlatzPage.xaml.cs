/*
 * Code-behind for a compiled XAML page whose constructor only loads the layout declared in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZielLagerPlatzForKomplettenPlatzPage : ViewModelContentPage
    {
        public SelectZielLagerPlatzForKomplettenPlatzPage()
        {
            // Builds the controls declared in the matching XAML; named elements stay null until
            // this call runs.
            InitializeComponent();
        }
    }
}

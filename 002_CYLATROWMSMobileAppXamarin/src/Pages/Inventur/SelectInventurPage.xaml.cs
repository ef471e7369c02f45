/*
 * Code-behind for a XAML page, compiled ahead of time, whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectInventurPage : ViewModelContentPage
    {
        public SelectInventurPage()
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}

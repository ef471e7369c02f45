/*
 * Code-behind for a compiled XAML page that builds its markup and passes width-dependent layout
 * changes to its PickArtikelContent element.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickArtikelPage : ViewModelContentPage
    {
        public PickArtikelPage()
        {
            InitializeComponent();
        }

        public override void UpdateWidtDependentLayout(bool isPhone)
        {
            // Hands the phone flag on unchanged, so the layout logic lives in that element.
            PickArtikelContent.UpdateWidtDependentLayout(isPhone);
        }
    }
}

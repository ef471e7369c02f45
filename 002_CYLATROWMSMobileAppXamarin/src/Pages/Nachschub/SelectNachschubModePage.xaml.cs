/*
 * Page built from compiled XAML that passes width-dependent layout changes to its
 * PickArtikelContent child instead of adjusting any layout itself.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectNachschubModePage : ViewModelContentPage
    {
        public SelectNachschubModePage()
        {
            // Must run before any layout update, since it creates the PickArtikelContent element
            // from the markup.
            InitializeComponent();
        }

        public override void UpdateWidtDependentLayout(bool isPhone)
        {
            // The isPhone flag is passed on unchanged.
            PickArtikelContent.UpdateWidtDependentLayout(isPhone);
        }
    }
}

/*
 * Code-behind for a compiled XAML page derived from ViewModelContentPage; its constructor only
 * builds the UI defined in markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectPicklistePage : ViewModelContentPage
    {
        public SelectPicklistePage()
        {
            // Builds the XAML tree; elements named in the markup stay null until this call.
            InitializeComponent();
        }
    }
}

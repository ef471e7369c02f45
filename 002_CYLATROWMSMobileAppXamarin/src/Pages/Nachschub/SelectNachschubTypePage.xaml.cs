/*
 * Code-behind only; the page's content and its bindings are defined in the compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectNachschubTypePage : ViewModelContentPage
    {
        public SelectNachschubTypePage()
        {
            InitializeComponent();
        }
    }
}

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPage : ViewModelContentPage
    {
        public SelectLagerPage()
        {
            // Loads the XAML; Title, Modes, ModeIndex, ListViewModel and the Buchen button bind to
            // the BindingContext.
            InitializeComponent();
        }
    }
}

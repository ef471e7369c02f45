/*
 * Code-behind for a page whose layout is compiled from XAML and built once in its constructor.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerPlatzPage : CYLATRO.WMS.MobileApp.Xamarin.Pages.ViewModelContentPage {
        
        public SelectQuellLagerPlatzPage() {
            // Creates the controls declared in the page's XAML.
            this.InitializeComponent();
        }
    }
}

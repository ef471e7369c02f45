/*
 * A page deriving from ViewModelContentPage, whose constructor only builds its XAML-compiled
 * layout.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LogPage : ViewModelContentPage {
        
        public LogPage() {
            // Without this call the controls declared in the XAML would never be created.
            this.InitializeComponent();
        }
    }
}

using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung {
    /// <summary>
    /// Klasse "BoxenPage"
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BoxenPage : ViewModelContentPage {
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="T:CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung.BoxenPage" />-Klasse.
        /// </summary>
        public BoxenPage() {
            // Builds the controls declared in BoxenPage.xaml; the page has no content or named
            // elements before this call.
            this.InitializeComponent();
        }
    }
}

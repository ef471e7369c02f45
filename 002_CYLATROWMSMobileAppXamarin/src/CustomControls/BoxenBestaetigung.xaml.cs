/*
 * A XAML-backed ContentView whose code-behind only loads its markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BoxenBestaetigung : ContentView {
        
        public BoxenBestaetigung() {
            // Builds the child elements declared in the XAML; without this call the view renders
            // empty.
            this.InitializeComponent();
        }
    }
}

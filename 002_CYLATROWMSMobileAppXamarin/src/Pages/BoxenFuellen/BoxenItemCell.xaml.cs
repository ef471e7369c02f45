/*
 * A Xamarin.Forms list cell whose visual layout is defined in its XAML markup.
 */
namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BoxenItemCell : global::Xamarin.Forms.ViewCell {
        
        public BoxenItemCell() {
            // Builds the cell's views from that XAML; without it the cell shows nothing.
            this.InitializeComponent();
        }
    }
}

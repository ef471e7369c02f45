/*
 * Code-behind for a compiled XAML page that only builds its declared view.
 */
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info {
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelImagePage : ViewModelContentPage {
		
		public ArtikelImagePage() {
			// Builds the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}

/*
 * Code-behind for a XAML page compiled at build time; it only loads that XAML onto
 * ViewModelContentPage.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectPicklistePage : ViewModelContentPage
	{
		public SelectPicklistePage()
		{
			// Builds the controls declared in the page's XAML; named elements stay null until this
			// runs.
			InitializeComponent();
		}
	}
}

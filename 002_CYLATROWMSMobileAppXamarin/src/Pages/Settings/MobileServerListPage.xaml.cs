using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.Resources;
using CYLATRO.WMS.MobileApp.Xamarin.Services;
using CYLATRO.WMS.MobileApp.Xamarin.ViewModels.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MobileServerListPage : ViewModelContentPage
	{
		public MobileServerListPage()
		{
			// Builds the compiled XAML; delete actions reach the page's BindingContext through its
			// name MainPage.
			InitializeComponent();
		}
	}
}

/*
 * Code-behind for a compiled XAML page deriving from ViewModelContentPage; the constructor only
 * loads its layout.
 */
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MobileServerListPage : ViewModelContentPage
	{
		public MobileServerListPage()
		{
			// Builds the XAML-declared controls; named element fields stay null until this runs.
			InitializeComponent();
		}
	}
}

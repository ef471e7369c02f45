/*
 * Page that derives from ViewModelContentPage and builds its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InputSettingsPage : ViewModelContentPage
	{
		public InputSettingsPage()
		{
			// Creates the controls declared in the paired XAML markup.
			InitializeComponent();
		}
	}
}

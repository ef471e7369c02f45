/*
 * Compiled-XAML page code-behind deriving from ViewModelContentPage; its constructor only loads
 * the XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BluetoothScannerPage : ViewModelContentPage
	{
		public BluetoothScannerPage()
		{
			InitializeComponent();
		}
	}
}

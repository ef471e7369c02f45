/*
 * Code-behind for a compiled XAML page; its constructor only loads the layout defined in markup.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectZielLagerPlatzForKomplettenPlatzPage
	{
		public SelectZielLagerPlatzForKomplettenPlatzPage()
		{
			// Named XAML elements stay unset until this call runs.
			InitializeComponent();
		}
	}
}

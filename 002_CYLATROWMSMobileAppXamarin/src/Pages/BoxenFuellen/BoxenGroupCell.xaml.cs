/*
 * A Xamarin.Forms list cell whose layout is defined in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoxenGroupCell : ViewCell
	{
		public BoxenGroupCell ()
		{
			// Builds the views declared in XAML; without this call, the cell has no content.
			InitializeComponent();
		}
	}
}

/*
 * Code-behind for a popup page whose XAML markup is compiled at build time.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Einkaufspreis : ViewModelPopupPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the paired XAML file.
        /// </summary>
        public Einkaufspreis() => this.InitializeComponent();
    }
}

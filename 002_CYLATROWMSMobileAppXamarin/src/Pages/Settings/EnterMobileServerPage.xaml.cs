using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    /// <summary>
    /// Handles window to enter settings for this mobile server.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterMobileServerPage : ViewModelContentPage
    {
        /// <inheritdoc cref="BasePage"/>
        public EnterMobileServerPage()
        {
            // Builds the entries, buttons and spinner declared in the XAML; without this call the
            // page stays empty.
            InitializeComponent();
        }
    }
}

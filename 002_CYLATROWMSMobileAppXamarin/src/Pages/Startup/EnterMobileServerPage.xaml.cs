/*
 * Code-behind for a XAML-compiled page whose constructor just builds the controls declared in its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup
{
    /// <inheritdoc />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterMobileServerPage : ViewModelContentPage
    {
        /// <inheritdoc />
        public EnterMobileServerPage()
        {
            // Creates the controls from the compiled XAML; without it the page shows nothing.
            InitializeComponent();
        }
    }
}

/*
 * A navigation page whose hardware back button first asks the application controller to handle the
 * press. It falls back to normal back navigation when the controller is missing or declines.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page mainPage) : base(mainPage)
        {
            InitializeComponent();
        }

        private IServiceProvider serviceProvider;

        /// <summary>
        /// Read from Xamarin.ServiceProvider.Instance on first use and cached. A null result is
        /// looked up again on the next access.
        /// </summary>
        private IServiceProvider ServiceProvider => serviceProvider ?? (serviceProvider = Xamarin.ServiceProvider.Instance);


        protected override bool OnBackButtonPressed()
        {
            var controller = ServiceProvider.GetInstance<Core.IApplicationController>();
            // Returning true consumes the press and stops the default pop. Otherwise the base
            // class navigates back as usual.
            if (controller != null && controller.HandleBackButtonPressed())
            {
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}

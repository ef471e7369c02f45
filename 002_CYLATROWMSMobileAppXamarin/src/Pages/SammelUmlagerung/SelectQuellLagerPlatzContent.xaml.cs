/*
 * Code-behind for a Xamarin.Forms content view that loads its XAML and then attaches two on-demand
 * view controllers, one typed to MengenEingabeViewModel and one to IArtikelEingabeViewModel.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectQuellLagerPlatzContent : ContentView
    {
        /// <summary>
        /// Assigned only in the constructor and kept for the view's lifetime.
        /// </summary>
        private readonly OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;
        private readonly OnDemandViewController<IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;

        public SelectQuellLagerPlatzContent()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because InputGrid and InputStack are
            // XAML-named elements that are only set there.
            this.mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(this.InputGrid, 1);
            this.artikelEingabeOnDemandViewController = OnDemandViewController<IArtikelEingabeViewModel>.CreateArtikelEingabeController(this.InputStack, 1);
        }
    }
}

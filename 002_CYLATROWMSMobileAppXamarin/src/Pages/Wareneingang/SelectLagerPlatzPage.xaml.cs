/*
 * Code-behind for a page that builds two on-demand input controllers, a number pad in InputGrid
 * and an article input in InputStack, and gives each the matching child view model whenever the
 * binding context changes.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage
    {
        private readonly OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;
        private readonly OnDemandViewController<IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;

        /// <summary>
        /// Yields null when the binding context is missing or does not implement the interface, so
        /// both controllers then receive null.
        /// </summary>
        private ISelectLagerPlatzForArtikelListViewModel ViewModel => this.BindingContext as ISelectLagerPlatzForArtikelListViewModel;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            this.mengenEingabeOnDemandViewController.ViewModel = this.ViewModel?.MengenEingabeViewModel;
            this.artikelEingabeOnDemandViewController.ViewModel = this.ViewModel?.ArtikelEingabeViewModel;
        }

        public SelectLagerPlatzPage()
        {
            // Must run first, because InputGrid and InputStack, used just below, come from the
            // XAML that this call loads.
            InitializeComponent();
            this.mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(this.InputGrid, 2);
            this.artikelEingabeOnDemandViewController = OnDemandViewController<IArtikelEingabeViewModel>.CreateArtikelEingabeController(this.InputStack, 1);
        }
    }
}

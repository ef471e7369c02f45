/*
 * Sets up two input controllers, one from CreateNumPadController on InputGrid and one from
 * CreateArtikelEingabeController on InputStack, then gives each its matching child view model
 * whenever the page's binding context changes.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectZielLagerPlatzForArtikelListPage : ViewModelContentPage
    {
        private readonly OnDemandViewController<MobileApp.ViewModel.Components.MengenEingabeViewModel> mengenEingabeOnDemandViewController;
        private readonly OnDemandViewController<MobileApp.ViewModel.Components.IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;

        public SelectZielLagerPlatzForArtikelListPage()
        {
            // This must run first, because InputGrid and InputStack come from the XAML load and
            // are handed to the controllers below.
            InitializeComponent();

            mengenEingabeOnDemandViewController = OnDemandViewController<MobileApp.ViewModel.Components.MengenEingabeViewModel>.CreateNumPadController(InputGrid, 2);
            artikelEingabeOnDemandViewController = OnDemandViewController<MobileApp.ViewModel.Components.IArtikelEingabeViewModel>.CreateArtikelEingabeController(InputStack, 1);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A binding context that is null or not an ISelectLagerPlatzForArtikelListViewModel
            // makes the cast yield null, so both controllers receive a null view model.
            mengenEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.MengenEingabeViewModel;
            artikelEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.ArtikelEingabeViewModel;
        }
    }
}

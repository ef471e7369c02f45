/*
 * Code-behind that creates a num-pad controller over InputGrid and hands it the
 * MengenEingabeViewModel of each SelectLagerPlatzViewModel set as binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectLagerPlatzPage
    {
        private readonly OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;

        public SelectLagerPlatzPage()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because InputGrid is assigned only when the XAML
            // loads.
            mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(InputGrid, 2);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context or one of another type sets the controller's ViewModel to null
            // instead of keeping the old one.
            mengenEingabeOnDemandViewController.ViewModel = (this.BindingContext as ViewModel.Plusbuchung.SelectLagerPlatzViewModel)?.MengenEingabeViewModel;
        }
    }
}

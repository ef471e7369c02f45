/*
 * Gives this page two on-demand view controllers attached to MainGrid, one for MengenBestaetigung
 * and one for BoxenBestaetigung, and passes each its matching sub-view-model whenever the binding
 * context changes.
 */
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FillBoxesPage: ViewModelContentPage
    {
        private readonly OnDemandViewController<MengenBestaetigungViewModel> mengenBestaetigungOnDemandViewController;
        private readonly OnDemandViewController<BoxenBestaetigungViewModel> boxenBestaetigungOnDemandViewController;

        public FillBoxesPage()
        {
            InitializeComponent();
            
            // Has to come after InitializeComponent, which loads the XAML and assigns MainGrid;
            // before that call MainGrid is still null.
            this.mengenBestaetigungOnDemandViewController = OnDemandViewController<MengenBestaetigungViewModel>.CreateMengenBestaetigungController(MainGrid);
            this.boxenBestaetigungOnDemandViewController = OnDemandViewController<BoxenBestaetigungViewModel>.CreateBoxenBestaetigungController(MainGrid);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            
            // If the new context is null or not a FillBoxesViewModel, the cast yields null, so
            // both controllers get a null ViewModel.
            this.mengenBestaetigungOnDemandViewController.ViewModel = (this.BindingContext as FillBoxesViewModel)?.MengenBestaetigung;
            this.boxenBestaetigungOnDemandViewController.ViewModel = (this.BindingContext as FillBoxesViewModel)?.BoxenBestaetigung;
        }
    }
}

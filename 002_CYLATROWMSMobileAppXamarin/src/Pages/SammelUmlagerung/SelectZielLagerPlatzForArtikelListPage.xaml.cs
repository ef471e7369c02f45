/*
 * Code-behind for a page whose input controls appear on demand. The constructor attaches a
 * number-pad controller to InputGrid and an article-entry controller to InputStack. Whenever the
 * binding context changes, the page hands each controller the matching child view model from the
 * page's view model.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectZielLagerPlatzForArtikelListPage : ViewModelContentPage
	{
		private readonly OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;
		private readonly OnDemandViewController<IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;

		public SelectZielLagerPlatzForArtikelListPage()
		{
			InitializeComponent();
			// This must run after InitializeComponent, because InputGrid and InputStack are only
			// assigned when the XAML loads.
			mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(InputGrid, 2);
			artikelEingabeOnDemandViewController = OnDemandViewController<IArtikelEingabeViewModel>.CreateArtikelEingabeController(InputStack, 1);
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// If the new context is null or does not implement
			// ISelectLagerPlatzForArtikelListViewModel, the cast yields null, so both controllers
			// get a null ViewModel.
			mengenEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.MengenEingabeViewModel;
			artikelEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.ArtikelEingabeViewModel;
		}
	}
}

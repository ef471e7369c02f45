/*
 * Page that hosts two input controllers, one built on InputGrid and one on InputStack, and hands
 * each the matching sub-view-model of the page's binding context. The controllers are created once
 * in the constructor, and their view models are reassigned on every binding-context change.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SelectZielLagerPlatzForArtikelListPage : ViewModelContentPage
	{
		private readonly OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;
		private readonly OnDemandViewController<IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;

		public SelectZielLagerPlatzForArtikelListPage()
		{
			// Must run before the controllers are created, because InputGrid and InputStack come
			// from the XAML.
			InitializeComponent();
			this.mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(InputGrid, 2);
			this.artikelEingabeOnDemandViewController = OnDemandViewController<IArtikelEingabeViewModel>.CreateArtikelEingabeController(InputStack, 1);
		}

		/// <inheritdoc />
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// If the binding context is not an ISelectLagerPlatzForArtikelListViewModel, the
			// null-conditional sets the controller's ViewModel to null instead of throwing.
			mengenEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.MengenEingabeViewModel;
			artikelEingabeOnDemandViewController.ViewModel = (BindingContext as ISelectLagerPlatzForArtikelListViewModel)?.ArtikelEingabeViewModel;
		}
	}
}

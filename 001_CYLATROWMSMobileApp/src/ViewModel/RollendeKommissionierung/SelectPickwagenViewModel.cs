/*
 * Page for choosing a picking cart in one of two ways. The user can type or scan the cart's id,
 * which is looked up through a single-cart request, or tap a cart in a list that is loaded on
 * every appearance. Both paths end in ContinueWithPickwagen, which stores the cart on the shared
 * IRollendeKommissionierung. Appearing first clears the cart and pick data left from an earlier
 * run, then attaches the request and list handlers. Disappearing detaches the same handlers, so
 * each handler is attached once per visit.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
	public class SelectPickwagenViewModel : PageViewModel
	{
		public ServiceListRequestListViewModel<Kommissionierwagen, PickwagenItemViewModel> PickwagenListViewModel { get; }
		public IRollendeKommissionierung RollendeKommissionierung { get; }

		#region Private Members

		/// <summary>
		/// Shared key so that Show and Dismiss address the same progress dialog.
		/// </summary>
		private const string GetKommissionierwagenProgressDialogId = "SelectPickwagenViewModel.GetKommissionierwagen";

		private readonly IGetKommissionierwagenServiceRequest getKommissionierwagenServiceRequest;

		#endregion

		#region Public Properties

		private string pickwagenId;
		public string PickwagenId
		{
			get
			{
				return pickwagenId;
			}

			set
			{
				// Re-evaluates the submit button only when the value actually changed.
				if (Set<string>(ref pickwagenId, value))
				{
					SubmitPickwagenIdCommand.OnCanExecuteChanged();
				}
			}
		}

		public string PickwagenIdTitle { get; protected set; }

		public string SubmitButtonText { get; protected set; }

		public string Instruction { get; protected set; }

		#endregion

		#region Commands

		public RelayCommand SubmitPickwagenIdCommand { get; }

		#endregion

		public SelectPickwagenViewModel(IPageViewModelParams parameters, IRollendeKommissionierung rollendeKommissionierung, IGetKommissionierwagenServiceRequest getKommissionierwagenServiceRequest) : base(parameters)
		{
			RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
			this.getKommissionierwagenServiceRequest = getKommissionierwagenServiceRequest ?? throw new ArgumentNullException(nameof(getKommissionierwagenServiceRequest));

			PickwagenListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Kommissionierwagen, PickwagenItemViewModel, IGetAllKommissionierwagenServiceRequest>>(null);

			Title = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_Title");
			Instruction = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_Instruction");
			PickwagenIdTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_PickwagenId");
			SubmitButtonText = LocalizationProvider.Localize("RollendeKommissionierung_SelectPickwagen_Submit_Button_Title");

			DesiredFocusIdentifier = "PickwagenId";
			SubmitPickwagenIdCommand = CreateCommand(SubmitPickwagenId, IsSubmitPickwagenIdCommandButtonEnabled, nameof(SubmitPickwagenIdCommand));
		}

		public bool IsSubmitPickwagenIdCommandButtonEnabled()
		{
			// A null, empty or whitespace-only id disables submit; for example, "  " gives false.
			if (string.IsNullOrWhiteSpace(PickwagenId))
			{
				return false;
			}

			return true;
		}

		protected override void OnAppearing(bool isPushed)
		{
			base.OnAppearing(isPushed);

			// Resets state from any previous cart before a new one is picked.
			RollendeKommissionierung.DeleteWms2Light();

			RollendeKommissionierung.PickDaten = null;
			RollendeKommissionierung.Kommissionierwagen = null;

			getKommissionierwagenServiceRequest.OnIsRefreshingChanged += GetKommissionierwagen_OnIsRefreshingChanged;
			// Failed id lookups go straight to the general exception handler, while list load
			// failures use HandleOptionalListException instead.
			getKommissionierwagenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
			getKommissionierwagenServiceRequest.OnSucceeded += GetKommissionierwagen_OnSucceeded;

			PickwagenListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;
			PickwagenListViewModel.PropertyChanged += PickwagenListViewModel_PropertyChanged;
			PickwagenListViewModel.Refresh();
		}

		protected override void OnDisappearing(bool isPopped)
		{
			base.OnDisappearing(isPopped);

			getKommissionierwagenServiceRequest.OnIsRefreshingChanged -= GetKommissionierwagen_OnIsRefreshingChanged;
			getKommissionierwagenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
			getKommissionierwagenServiceRequest.OnSucceeded -= GetKommissionierwagen_OnSucceeded;

			PickwagenListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
			PickwagenListViewModel.PropertyChanged -= PickwagenListViewModel_PropertyChanged;
		}

		protected override void HandleBluetoothInputInMainThread(string input)
		{
			PickwagenId = input;
			// A scan replaces the typed id and submits at once, unless the scan is blank, in which
			// case the command cannot run.
			SubmitPickwagenIdCommand.ExecuteIfCan();
		}

		#region Event Handler

		private void PickwagenListViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("SelectedItem") && PickwagenListViewModel.SelectedItem != null)
			{
				// The cart comes from the tapped row, so no id lookup is made.
				ContinueWithPickwagen(PickwagenListViewModel.SelectedItem.Kommissionierwagen);

				// Clearing the selection lets the same cart be chosen again. The PropertyChanged
				// this raises is ignored, because SelectedItem is then null.
				PickwagenListViewModel.SelectedItem = null;
			}
		}

		#endregion

		#region Service Requests

		private void SubmitPickwagenId()
		{
			getKommissionierwagenServiceRequest.KommissionierwagenId = PickwagenId;
			// The result is handled in GetKommissionierwagen_OnSucceeded once the request
			// succeeds, and the progress dialog is shown while the request refreshes.
			getKommissionierwagenServiceRequest.Refresh();
		}

		#endregion

		#region Service Request Handler

		private void GetKommissionierwagen_OnSucceeded()
		{
			Kommissionierwagen result = getKommissionierwagenServiceRequest.Result;
			ContinueWithPickwagen(result);
		}

		#endregion

		private void ContinueWithPickwagen(Kommissionierwagen kommissionierwagen)
		{
			// Storing the cart is the only outcome of this page; OnAppearing clears it again on
			// the next visit.
			RollendeKommissionierung.Kommissionierwagen = kommissionierwagen;
		}

		#region Helper Methods

		private void GetKommissionierwagen_OnIsRefreshingChanged(bool isRefreshing)
		{
			// Driven by the lookup's refreshing flag, so the dialog stays visible for as long as
			// the request is refreshing.
			if (isRefreshing)
			{
				ProgressService.Show(GetKommissionierwagenProgressDialogId);
			}
			else
			{
				ProgressService.Dismiss(GetKommissionierwagenProgressDialogId);
			}
		}

		#endregion
	}
}

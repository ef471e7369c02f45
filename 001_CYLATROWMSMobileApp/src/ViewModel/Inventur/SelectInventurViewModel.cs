/*
 * Lets the user pick a stock-taking (Inventur) either from a loaded list or by typing or scanning
 * its number. Both routes end in ContinueWithInventur, which sets InventurDomain.Inventur. A typed
 * number is sent to a single lookup request, and the result of a successful lookup is passed on.
 * OnAppearing clears the domain's Inventur, attaches the handlers and reloads the list, and
 * OnDisappearing detaches them. A progress dialog stays open while the lookup runs.
 */
using System;
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class SelectInventurViewModel : PageViewModel
    {
        /// <summary>
        /// Show and Dismiss use this same id, so the dialog opened for the lookup is the one that
        /// gets closed.
        /// </summary>
        private const string GetInventurProgressDialogId = "SelectInventurViewModel.GetInventur";

        private readonly IGetInventurServiceRequest getInventurServiceRequest;

        /// <summary>
        /// Holds the text behind InventurId.
        /// </summary>
        private string pickwagenId;

        public SelectInventurViewModel(
            IPageViewModelParams parameters,
            IInventurDomain inventur,
            IGetInventurServiceRequest getInventurServiceRequest)
            : base(parameters)
        {
            this.InventurDomain = inventur ?? throw new ArgumentNullException(nameof(inventur));
            this.getInventurServiceRequest = getInventurServiceRequest
                                             ?? throw new ArgumentNullException(nameof(getInventurServiceRequest));

            this.InventurListViewModel = this.CreateSubViewModel<ServiceListRequestListViewModel<Model.Inventur.Inventur, InventurItemViewModel, IGetInventurenServiceRequest>>();

            this.Title = this.LocalizationProvider.Localize("Inventur_SelectInventur_Title");
            this.Instruction = this.LocalizationProvider.Localize("Inventur_SelectInventur_Instruction");
            this.InventurIdTitle = this.LocalizationProvider.Localize("Inventur_SelectInventur_InventurId");
            this.SubmitButtonText = this.LocalizationProvider.Localize("Inventur_SelectInventur_Submit_Button_Title");

            this.DesiredFocusIdentifier = "InventurId";
            this.DoPlayReadySoundOnAppearing = true;            

            // The command runs only while IsSubmitInventurIdCommandButtonEnabled is true; the
            // InventurId setter raises OnCanExecuteChanged, so the button follows the text.
            this.SubmitInventurIdCommand = this.CreateCommand(
                this.SubmitInventurId,
                this.IsSubmitInventurIdCommandButtonEnabled,
                nameof(this.SubmitInventurIdCommand));
        }

        public ServiceListRequestListViewModel<Model.Inventur.Inventur, InventurItemViewModel> InventurListViewModel { get; }

        public IInventurDomain InventurDomain { get; }

        public string InventurId
        {
            get => this.pickwagenId;
            set
            {
                if (this.Set(ref this.pickwagenId, value, propertyName: nameof(this.InventurId)))
                {
                    this.SubmitInventurIdCommand.OnCanExecuteChanged();
                }
            }
        }

        public string InventurIdTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public string Instruction { get; protected set; }

        public RelayCommand SubmitInventurIdCommand { get; }

        /// <summary>
        /// Returns false for null, empty or whitespace-only text: "  " gives false and "42" gives
        /// true. Any other text passes, even text that is not a number.
        /// </summary>
        public bool IsSubmitInventurIdCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(this.InventurId))
            {
                return false;
            }

            return true;
        }

        public override void Reset()
        {
            base.Reset();
            // Clearing through the property also disables the submit command.
            this.InventurId = null;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Any Inventur chosen earlier is dropped, so the page starts without one each time it
            // appears.
            this.InventurDomain.Inventur = null;
            this.getInventurServiceRequest.OnIsRefreshingChanged += this.GetInventur_OnIsRefreshingChanged;
            this.getInventurServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
            this.getInventurServiceRequest.OnSucceeded += this.GetInventur_OnSucceeded;
            this.InventurListViewModel.PropertyChanged += this.InventurListViewModel_PropertyChanged;
            this.InventurListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            this.getInventurServiceRequest.OnIsRefreshingChanged -= this.GetInventur_OnIsRefreshingChanged;
            this.getInventurServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
            this.getInventurServiceRequest.OnSucceeded -= this.GetInventur_OnSucceeded;          
            this.InventurListViewModel.PropertyChanged -= this.InventurListViewModel_PropertyChanged;
        }

        /// <summary>
        /// Scanned input replaces the typed text and is submitted at once, unless it is blank.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            this.InventurId = input;
            this.SubmitInventurIdCommand.ExecuteIfCan();
        }

        private void InventurListViewModel_PropertyChanged(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A selected row continues with its Inventur; the selection is then cleared, and the
            // null check skips the change this causes.
            if (e.PropertyName.Equals(nameof(this.InventurListViewModel.SelectedItem))
                && this.InventurListViewModel.SelectedItem != null)
            {
                this.ContinueWithInventur(this.InventurListViewModel.SelectedItem.Inventur);
                this.InventurListViewModel.SelectedItem = null;
            }
        }

        private void SubmitInventurId()
        {
            // When the text does not parse, TryParse leaves result at 0; for example, "12a"
            // requests Inventur 0.
            int.TryParse(this.InventurId, out var result);
            this.getInventurServiceRequest.InventurId = result;
            this.getInventurServiceRequest.Refresh();
        }

        private void GetInventur_OnSucceeded()
        {
            var inventur = this.getInventurServiceRequest.Result;
            this.ContinueWithInventur(inventur);
        }

        private void ContinueWithInventur(Model.Inventur.Inventur inventur)
        {
            this.InventurDomain.Inventur = inventur;
        }

        /// <summary>
        /// The dialog opens when the lookup starts refreshing and closes when it stops.
        /// </summary>
        private void GetInventur_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {                
                this.ProgressService.Show(GetInventurProgressDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(GetInventurProgressDialogId);
            }
        }
    }
}

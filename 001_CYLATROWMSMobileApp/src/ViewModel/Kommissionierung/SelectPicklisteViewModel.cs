/*
 * Base for pages where a pick list is chosen by typing or scanning its id or number, or by tapping
 * it in a list, and then started through a service request. Derived classes decide what submitting
 * does and how the start request's success and failure are handled. Every selection path ends in
 * IdOrNumber and the submit command, which is enabled only for non-blank input. Request and list
 * handlers are attached on appearing and removed on disappearing, and a progress dialog is shown
 * while the start request runs.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public abstract class SelectPicklisteViewModel : PageViewModel
    {
        /// <summary>
        /// The class name serves as the dialog id, so Show and Dismiss refer to the same dialog.
        /// </summary>
        private const string ProgressDialogId = nameof(SelectPicklisteViewModel);

        private readonly IServiceRequest startPicklisteServiceRequest;

        private string idOrNumber;


        protected abstract void StartPickliste_OnSucceeded();

        protected abstract void StartPickliste_OnThrewException(Exception exception);

        protected abstract void SubmitIdOrNumber();

        protected SelectPicklisteViewModel(IPageViewModelParams parameters,
                                           IServiceRequest startPicklisteServiceRequest,
                                           IServiceListRequest<Pickliste> getPicklistenServiceRequest)
            : base(parameters)
        {
            this.startPicklisteServiceRequest = startPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(startPicklisteServiceRequest));

            PicklistenViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Pickliste, PicklisteViewModel>>(getPicklistenServiceRequest);

            DesiredFocusIdentifier = "IdOrNumber";
            SubmitIdOrNumberCommand = CreateCommand(SubmitIdOrNumber, IsSubmitIdOrNumberCommandButtonEnabled, nameof(SubmitIdOrNumberCommand));
        }


        public ServiceListRequestListViewModel<Pickliste, PicklisteViewModel> PicklistenViewModel { get; }

        public string IdOrNumber
        {
            get => idOrNumber;
            set
            {
                // CanExecuteChanged is raised only when the value actually changed.
                if (Set(ref idOrNumber, value))
                {
                    SubmitIdOrNumberCommand.OnCanExecuteChanged();
                }
            }
        }

        public string IdOrNumberTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public string Instruction { get; protected set; }


        public RelayCommand SubmitIdOrNumberCommand { get; }

        public bool IsSubmitIdOrNumberCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(IdOrNumber))
            {
                return false;
            }
            return true;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            startPicklisteServiceRequest.OnIsRefreshingChanged += StartPickliste_OnIsRefreshingChanged;
            startPicklisteServiceRequest.OnThrewException += StartPickliste_OnThrewException;
            startPicklisteServiceRequest.OnSucceeded += StartPickliste_OnSucceeded;

            PicklistenViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;
            PicklistenViewModel.PropertyChanged += Picklisten_PropertyChanged;
            // The list is reloaded every time the page appears.
            PicklistenViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            startPicklisteServiceRequest.OnIsRefreshingChanged -= StartPickliste_OnIsRefreshingChanged;
            startPicklisteServiceRequest.OnThrewException -= StartPickliste_OnThrewException;
            startPicklisteServiceRequest.OnSucceeded -= StartPickliste_OnSucceeded;

            PicklistenViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
            PicklistenViewModel.PropertyChanged -= Picklisten_PropertyChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanned input replaces the field and is submitted at once if it is not blank.
            IdOrNumber = input;

            SubmitIdOrNumberCommand.ExecuteIfCan();
        }

        private void Picklisten_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The selected row's key becomes the input. Clearing the selection afterwards lets the
            // same row be tapped again, and the property change this raises is ignored because
            // SelectedItem is then null.
            if (e.PropertyName.Equals(nameof(PicklistenViewModel.SelectedItem)) && PicklistenViewModel.SelectedItem != null)
            {
                IdOrNumber = PicklistenViewModel.SelectedItem.Pickliste.Key.ToString();
                PicklistenViewModel.SelectedItem = null;

                SubmitIdOrNumberCommand.ExecuteIfCan();
            }
        }

        private void StartPickliste_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }
    }
}

using System;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic {
    /// <summary>
    /// Diese Klasse kann verwendet werden, um aus einer Liste alle Lagerplätze abzubilden.
    /// </summary>
    public abstract class SelectLagerPlatzFromListViewModel : PageViewModel {

        private readonly ILagerPlatzWithMengeServiceRequest lagerPlatzServiceRequest;
        private string lagerplatzName;

        /// <summary>
        /// Diese Methode wird aufgerufen, wenn der Benutzer selbst einen Lagerplatz auswählt. Nun kann der ausgewählte Platz verarbeitet werden.
        /// </summary>
        /// <param name="platz">Der vom Benutzer ausgewählte Lagerplatz.</param>
        protected abstract void OnPlatzSelected(WarenLagerPlatzWithMenge platz);


        /// <summary>
        /// Diese Methode wird genutzt, um den Default Constructor zu erstellen.
        /// </summary>
        /// <param name="parameters">Der Parameter, mit dem der Konstruktor der Basisklasse <see cref="PageViewModel"/> aufgerufen wird.</param>
        /// <param name="lagerPlatzListWithMengeServiceRequest">
        /// Der <see cref="ILagerPlatzListWithMengeServiceRequest"/>, der genutzt wird, um eine Liste aller verfügbaren Lagerplätze abzurufen.
        /// </param>
        /// <param name="lagerPlatzServiceRequest">
        /// Der <see cref="ILagerPlatzWithMengeServiceRequest"/>, der genutzt wird, um einen spezifischen Lagerplatz abzurufen.
        /// </param>
        protected SelectLagerPlatzFromListViewModel(IPageViewModelParams parameters, ILagerPlatzListWithMengeServiceRequest lagerPlatzListWithMengeServiceRequest, ILagerPlatzWithMengeServiceRequest lagerPlatzServiceRequest) : base(
            parameters) {
            // Both requests are required. They are used unchecked in the lifecycle methods.
            AllLagerPlatzServiceRequest = lagerPlatzListWithMengeServiceRequest ?? throw new ArgumentNullException(nameof(lagerPlatzListWithMengeServiceRequest));
            this.lagerPlatzServiceRequest = lagerPlatzServiceRequest ?? throw new ArgumentNullException(nameof(lagerPlatzServiceRequest));

            // Initialize Titles
            LagerplatzNameTitle = LocalizationProvider.Localize("SelectLagerPlatzFromList_LagerPlatz_Title");
            SubmitButtonText = LocalizationProvider.Localize("SelectLagerPlatzFromList_SubmitButton_Text");

            // Initialize viewmodels
            ListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<WarenLagerPlatzWithMenge, WarenLagerPlatzWithMengeViewModel>>(AllLagerPlatzServiceRequest);
            ListViewModel.Title = LocalizationProvider.Localize("SelectLagerPlatzFromList_List_Title");

            // Initialize commands
            SubmitLagerplatzNameCommand = CreateCommand(SubmitLagerplatzName, CanSubmitLagerplatzName, nameof(SubmitLagerplatzNameCommand));

            DesiredFocusIdentifier = nameof(LagerplatzName);
        }


        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.Instruction" />
        public string Instruction { get; protected set; }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.LagerplatzNameTitle" />
        public string LagerplatzNameTitle { get; }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.SubmitButtonText" />
        public string SubmitButtonText { get; }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.LagerplatzName" />
        public string LagerplatzName {
            get => lagerplatzName;
            set {
                // The submit command is enabled again only when the value actually changes.
                if (Set(ref lagerplatzName, value)) {
                    SubmitLagerplatzNameCommand.OnCanExecuteChanged();
                }
            }
        }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.SubmitLagerplatzNameCommand" />
        public RelayCommand SubmitLagerplatzNameCommand { get; }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.ListViewModel" />
        public ServiceListRequestListViewModel<WarenLagerPlatzWithMenge, WarenLagerPlatzWithMengeViewModel> ListViewModel { get; set; }

        /// <inheritdoc cref="ISelectLagerPlatzFromListViewModel.AllLagerPlatzServiceRequest" />
        public ILagerPlatzListWithMengeServiceRequest AllLagerPlatzServiceRequest { get; }


        /// <inheritdoc cref="PageViewModel.OnAppearing(bool)" />
        protected override void OnAppearing(bool isPushed) {
            base.OnAppearing(isPushed);

            lagerPlatzServiceRequest.OnSucceeded += LagerPlatzServiceRequest_OnSucceeded;
            // Errors from the single location lookup go to the shared exception handler. Without
            // it, a failed lookup would show nothing.
            lagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            ListViewModel.OnSelectedItemChanged += ListViewModel_OnSelectedItemChanged;

            AllLagerPlatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            // The full location list is reloaded on every appearance, so the shown stock
            // quantities are current.
            AllLagerPlatzServiceRequest.Refresh();
        }

        /// <inheritdoc cref="PageViewModel.OnDisappearing(bool)" />
        protected override void OnDisappearing(bool isPopped) {
            base.OnDisappearing(isPopped);

            // Unsubscribing here keeps a hidden page from handling results of requests shared with
            // other pages.
            lagerPlatzServiceRequest.OnSucceeded -= LagerPlatzServiceRequest_OnSucceeded;
            lagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            ListViewModel.OnSelectedItemChanged -= ListViewModel_OnSelectedItemChanged;
            AllLagerPlatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        /// <inheritdoc cref="PageViewModel.HandleBluetoothInputInMainThread(string)" />
        protected override void HandleBluetoothInputInMainThread(string input) {
            LagerplatzName = input;
            // A scan fills the name and submits it at once. Whitespace-only input is ignored by
            // CanSubmitLagerplatzName.
            SubmitLagerplatzNameCommand.ExecuteIfCan();
        }

        /// <summary>
        /// Diese Methode wird genutzt, um zu überprüfen, ob der Lagerplatzname eingegeben bzw. ausgewählt wurde und somit gespeichert werden kann.
        /// </summary>
        /// <returns>Gibt true zurück, wenn ein nicht leerer Lagerplatzname eingegeben wurde.</returns>
        private bool CanSubmitLagerplatzName() {
            return !string.IsNullOrWhiteSpace(LagerplatzName);
        }

        /// <summary>
        /// Diese Methode wird genutzt, um den eingegebenen Lagerplatz abzurufen.
        /// </summary>
        private void SubmitLagerplatzName() {
            // The name is looked up on the server. OnPlatzSelected is called only on success,
            // through LagerPlatzServiceRequest_OnSucceeded.
            lagerPlatzServiceRequest.Name = LagerplatzName;
            lagerPlatzServiceRequest.Refresh();
        }

        private void ListViewModel_OnSelectedItemChanged(WarenLagerPlatzWithMengeViewModel viewModel) {
            // A null selection happens when the list is cleared, and it must not count as a
            // choice.
            if (viewModel == null) {
                // Can only be happen when unselecting in the reset method
                return;
            }

            OnPlatzSelected(viewModel.Platz);
        }

        private void LagerPlatzServiceRequest_OnSucceeded() {
            // A location chosen by name ends up in the same OnPlatzSelected call as one picked
            // from the list.
            OnPlatzSelected(lagerPlatzServiceRequest.Result);
        }
    }
}

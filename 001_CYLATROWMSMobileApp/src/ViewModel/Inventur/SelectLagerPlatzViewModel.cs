/*
 * Guides counting through the storage places of the Inventur held by InventurDomain. Instruction
 * shows the domain's next place, and the list shows the places still to count, with the remaining
 * number in its title. A place name that is typed, scanned or picked from the list is checked
 * against the order rule and then passed to SelectLagerPlatz. Other commands mark the current
 * place empty or mark the whole Inventur as counted. Domain events update the instruction, the
 * list and the button states while the page is shown.
 */
using System;
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class SelectLagerPlatzViewModel : PageViewModel
    {
        private string lagerPlatzName;
        private string instruction;

        public SelectLagerPlatzViewModel(
            IPageViewModelParams parameters,
            [NotNull] IInventurDomain inventurDomain)
            : base(parameters)
        {
            this.InventurDomain = inventurDomain ?? throw new ArgumentNullException(nameof(inventurDomain));

            // The list's request type is IGetWarenLagerPlaetzeServiceRequest;
            // RefreshLagerPlatzList gives it the Inventur key before loading.
            this.LagerPlatzListViewModel =
                this.CreateSubViewModel<ServiceListRequestListViewModel<WarenLagerPlatzInventur, InventurPlatzViewModel,
                    IGetWarenLagerPlaetzeServiceRequest>>();

            this.DesiredFocusIdentifier = "LagerPlatzName";
            this.DoPlayReadySoundOnAppearing = true;
            this.SubmitLagerPlatzCommand = this.CreateCommand(
                this.SubmitLagerPlatz,
                this.IsSubmitLagerPlatzButtonEnabled,
                nameof(this.SubmitLagerPlatzCommand));

            // This command is enabled only when no places remain; the state is checked again in
            // OnAppearing and on OnVerbliebenePlaetzeChanged.
            this.SetInventurGezaehltCommand = this.CreateCommand(
                this.SetInventurGezaehlt,
                this.IsSetInventurGezaehltButtonEnabled,
                nameof(this.SetInventurGezaehltCommand));

            // This command has no can-execute check, so it is always available.
            this.PlatzEmptyCommand = this.CreateCommand(
                this.PlatzEmpty,
                nameof(this.PlatzEmptyCommand));

            this.Title = this.LocalizationProvider.Localize("Inventur_SelectLagerPlatz_Title");
            this.LagerPlatzTitle = this.LocalizationProvider.Localize("Inventur_SelectLagerPlatz_LagerPlatz");            
            this.SubmitButtonText = this.LocalizationProvider.Localize("Inventur_SelectLagerPlatz_Submit_Button_Title");
            this.SetInventurGezaehltButtonText = this.LocalizationProvider.Localize("Inventur_SelectLagerPlatz_SetInventurGezaehlt_Button_Title");
            this.PlatzEmptyButtonText = this.LocalizationProvider.Localize("Inventur_SelectLagerPlatz_PlatzEmpty_Button_Title");
        }

        public ServiceListRequestListViewModel<WarenLagerPlatzInventur, InventurPlatzViewModel> LagerPlatzListViewModel { get; }

        public IInventurDomain InventurDomain { get; }

        public string Instruction
        {
            get => this.instruction;
            set => this.Set(ref this.instruction, value, propertyName: nameof(this.Instruction));
        }

        public string LagerPlatzName
        {
            get => this.lagerPlatzName;
            set
            {
                // OnCanExecuteChanged is raised on every assignment, even when the value is
                // unchanged.
                this.Set(ref this.lagerPlatzName, value, propertyName: nameof(this.LagerPlatzName));
                this.SubmitLagerPlatzCommand.OnCanExecuteChanged();
            }
        }

        public string LagerPlatzTitle { get; set; }

        public string SubmitButtonText { get; set; }

        public string SetInventurGezaehltButtonText { get; set; }

        public string PlatzEmptyButtonText { get; set; }

        public RelayCommand SubmitLagerPlatzCommand { get; }

        public RelayCommand SetInventurGezaehltCommand { get; }

        public RelayCommand PlatzEmptyCommand { get; }

        public bool IsSubmitLagerPlatzButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(this.LagerPlatzName))
            {
                return false;
            }

            return true;
        }

        public override void Reset()
        {
            base.Reset();
            // Setting null through the property also disables the submit command.
            this.LagerPlatzName = null;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);            
            // The instruction, list title, button state and list are brought up to date with the
            // domain before the event handlers are attached.
            this.UpdateInstruction();
            this.UpdateListTitle();
            this.SetInventurGezaehltCommand.OnCanExecuteChanged();
            this.RefreshLagerPlatzList();            
            this.InventurDomain.OnCountArtikelDone += this.InventurDomain_OnCountArtikelDone;
            this.InventurDomain.OnVerbliebenePlaetzeChanged += this.InventurDomain_OnVerbliebenePlaetzeChanged;
            this.LagerPlatzListViewModel.PropertyChanged += this.LagerPlatzListViewModel_PropertyChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            this.InventurDomain.OnCountArtikelDone -= this.InventurDomain_OnCountArtikelDone;
            this.InventurDomain.OnVerbliebenePlaetzeChanged -= this.InventurDomain_OnVerbliebenePlaetzeChanged;
            this.LagerPlatzListViewModel.PropertyChanged -= this.LagerPlatzListViewModel_PropertyChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanned input replaces the typed name and is submitted at once, unless it is blank.
            this.LagerPlatzName = input;
            this.SubmitLagerPlatzCommand.ExecuteIfCan();
        }

        private void SubmitLagerPlatz()
        {
            // Without the InventurOhneReihenfolge right, only the place named in Instruction is
            // accepted. The comparison is exact and case-sensitive: with Instruction "A-01", the
            // input "a-01" is rejected with an error broadcast.
            if (!this.UserStateViewModel.UserState.HasRight(MobileRechtKey.InventurOhneReihenfolge) && this.LagerPlatzName != this.Instruction)
            {
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, "Inventur muss nach der Reihenfolge bearbeitet werden");
                return;
            }

            this.InventurDomain.SelectLagerPlatz(this.LagerPlatzName);
        }

        private void PlatzEmpty()
        {
            this.InventurDomain.CurrentLagerPlatzEmpty();
        }

        private void SetInventurGezaehlt()
        {
            this.InventurDomain.SetInventurGezaehlt();
        }

        /// <summary>
        /// When lastPlatzGezaehlt is false, the page moves on: new instruction, reloaded list and
        /// the ready sound. When it is true, nothing happens here.
        /// </summary>
        private void InventurDomain_OnCountArtikelDone(bool lastPlatzGezaehlt)
        {
            if (!lastPlatzGezaehlt)
            {
                this.UpdateInstruction();
                this.RefreshLagerPlatzList();
                this.SoundPlayService.PlaySound(SoundPlaySound.Ready);
            }
        }

        private void UpdateInstruction()
        {
            // Instruction becomes null when the domain has no current place.
            this.Instruction = this.InventurDomain.LagerPlatz?.Name;
        }

        private void UpdateListTitle()
        {
            // The count is null while there is no Inventur, and it is passed as the format
            // argument as it is.
            var verbliebenePlaetze = this.InventurDomain.Inventur?.VerbliebenePlaetze;
            this.LagerPlatzListViewModel.Title = this.LocalizationProvider.Localize(
                "Inventur_SelectLagerPlatz_UngezaehltePlaetze",
                verbliebenePlaetze);
        }

        /// <summary>
        /// For example, 3 remaining places give false, 0 gives true, and a missing Inventur gives
        /// false.
        /// </summary>
        private bool IsSetInventurGezaehltButtonEnabled()
        {
            var returnValue = false;
            if (this.InventurDomain?.Inventur != null)
            {
                if(this.InventurDomain.Inventur.VerbliebenePlaetze == 0)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        private void InventurDomain_OnVerbliebenePlaetzeChanged()
        {
            this.SetInventurGezaehltCommand.OnCanExecuteChanged();            
            this.UpdateListTitle();
        }

        private void LagerPlatzListViewModel_PropertyChanged(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A picked row copies its name into LagerPlatzName and clears the selection, then
            // submits, so a list choice passes the same order check as typed input.
            if (e.PropertyName.Equals(nameof(this.LagerPlatzListViewModel.SelectedItem))
                && this.LagerPlatzListViewModel.SelectedItem != null)
            {
                this.LagerPlatzName = this.LagerPlatzListViewModel.SelectedItem.Name;
                this.LagerPlatzListViewModel.SelectedItem = null;
                this.SubmitLagerPlatzCommand.ExecuteIfCan();
            }
        }

        private void RefreshLagerPlatzList()
        {
            // Without an Inventur the list is not reloaded.
            if (this.InventurDomain.Inventur == null)
            {
                return;
            }

            // The InventurId is set only when the list's request is of this type; the list is
            // refreshed either way.
            if (this.LagerPlatzListViewModel.ServiceRequest is IGetWarenLagerPlaetzeServiceRequest request)
            {
                request.InventurId = this.InventurDomain.Inventur.Key;
            }

            this.LagerPlatzListViewModel.Refresh();
        }                
    }
}

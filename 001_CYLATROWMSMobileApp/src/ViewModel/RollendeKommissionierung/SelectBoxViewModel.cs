/*
 * Runs the page where the picker confirms the target box for the current pick list position, by
 * typing a box id or scanning one. The title, instruction and confirmation button text are rebuilt
 * on each appearance from RollendeKommissionierung's PickDaten and PickArtikelInfo. On submit, the
 * entered id is compared with the required BoxPlatzName, ignoring case and surrounding whitespace.
 * A match, or the confirmation button, finishes with the planned box key. A mismatch either
 * broadcasts an error or, when the user option IstPickenMobileBoxenDirektTauschen is on, looks up
 * the entered box and finishes with that box's key.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class SelectBoxViewModel : PageViewModel
    {
        private string boxId;
        private string instruction;
        private string confirmationButtonTitle;

        public SelectBoxViewModel(IPageViewModelParams parameters, IRollendeKommissionierung rollendeKommissionierung) : base(parameters)
        {
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
            
            BoxIdTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_BoxId");
            SubmitButtonText = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Submit_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Boxen_Button_Title");
            DesiredFocusIdentifier = nameof(BoxId);

            // Submit is enabled only while IsSubmitBoxIdCommandButtonEnabled returns true, which
            // depends on BoxId.
            SubmitBoxIdCommand = CreateCommand(SubmitBoxId, IsSubmitBoxIdCommandButtonEnabled);
            BoxenCommand = CreateCommand(RollendeKommissionierung.BoxenRequested);
            ConfirmationCommand = CreateCommand(Confirm);
        }

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public string BoxId
        {
            get => boxId;
            set
            {
                // The command's enabled state is checked again only when Set reports a change,
                // keeping the button in step with the typed text.
                if (Set(ref boxId, value))
                {
                    SubmitBoxIdCommand.OnCanExecuteChanged();
                }
            }
        }

        public string BoxIdTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public string BoxenButtonTitle { get; }

        public string ConfirmationButtonTitle
        {
            get => confirmationButtonTitle;
            private set => Set(ref confirmationButtonTitle, value);
        }
        
        public string Instruction
        {
            get => instruction;
            protected set => Set(ref instruction, value);
        }

        public RelayCommand SubmitBoxIdCommand { get; }

        public RelayCommand BoxenCommand { get; }

        public RelayCommand ConfirmationCommand { get; }

        public bool IsSubmitBoxIdCommandButtonEnabled()
        {
            // Null, empty and whitespace-only ids disable submit.
            if (string.IsNullOrWhiteSpace(BoxId))
            {
                return false;
            }

            return true;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Rebuilt on every appearance, so the texts match the PickDaten current at that
            // moment.
            UpdateTitle();
            UpdateInstruction();
            UpdateConfirmationButtonTitle();
        }
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // Scanner input replaces BoxId and submits at once when the command can execute; a
            // blank scan only sets BoxId.
            BoxId = input;
            SubmitBoxIdCommand.ExecuteIfCan();
        }

        private void UpdateTitle()
        {
            // A missing link in the chain yields a null name, which is still passed to Localize.
            var boxName = RollendeKommissionierung.PickDaten?.PicklistenPos?.BoxPlatzName;
            Title = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Title", boxName);
        }

        private void UpdateInstruction()
        {
            var menge = RollendeKommissionierung.PickArtikelInfo?.Menge;
            var artikel = RollendeKommissionierung.PickArtikelInfo?.Artikel;
            var boxName = RollendeKommissionierung.PickDaten?.PicklistenPos?.BoxPlatzName;
            Instruction = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Instruction", menge, artikel, boxName);
        }

        private string GetBoxPlatzName()
        {
            return RollendeKommissionierung.PickDaten?.PicklistenPos?.BoxPlatzName;
        }

        private void SubmitBoxId()
        {
            // Without a required box name nothing happens, not even an error message.
            var requiredBoxPlatzName = GetBoxPlatzName();

            if (requiredBoxPlatzName is null)
            {
                return;
            }

            // Both sides are lower-cased and trimmed. Example: " a-12 " matches "A-12".
            if (BoxId.ToLower().Trim().Equals(requiredBoxPlatzName.ToLower().Trim()))
            {
                Confirm();
            }
            else
            {
                // Without this option, a mismatch only broadcasts an error and the page stays
                // open.
                if (!UserStateViewModel.UserState.Options.IstPickenMobileBoxenDirektTauschen)
                {
                    BroadcastWrongBoxError();
                    return;
                }
                
                // The lookup receives BoxId as typed, without trimming or lower-casing.
                var box = RollendeKommissionierung.FindBoxPlatz(BoxId);

                if (box is null)
                {
                    BroadcastBoxNotFoundError();
                    return;
                }
                
                // Finishes with the entered box's key instead of the planned box.
                RollendeKommissionierung.SelectBoxFinished(box.Key);
            }
        }

        private void BroadcastWrongBoxError()
        {
            var localizedErrorMessage = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_WrongBox_Message");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, localizedErrorMessage);
        }
        
        private void BroadcastBoxNotFoundError()
        {
            var localizedErrorMessage = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_BoxNotFound_Message");
            TextBroadcastService.Broadcast(TextBroadcastType.Error, localizedErrorMessage);
        }

        private void Confirm()
        {
            // Does nothing when no BoxPlatzKey is available; both the confirmation command and a
            // matching submission end here.
            var boxKey = RollendeKommissionierung?.PickDaten?.PicklistenPos?.BoxPlatzKey;
            if (boxKey.HasValue)
            {
                RollendeKommissionierung.SelectBoxFinished(boxKey.GetValueOrDefault());
            }
        }

        private void UpdateConfirmationButtonTitle()
        {
            var boxPlatzName = GetBoxPlatzName();

            // With no box name, the earlier button title stays, which is null before any title has
            // been set.
            if (boxPlatzName is null)
            {
                return;
            }

            ConfirmationButtonTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Confirmation_Button_Title", boxPlatzName);
        }
    }
}

/*
 * Drives the page where the picker confirms which box an article goes into. Setting
 * BuchungArtikel, or showing the page, resets the entered box id and builds the instruction. When
 * auto confirmation is on, it also starts a per-second countdown that confirms on its own. An
 * entered or scanned box id is compared with the expected box. A match confirms; a mismatch either
 * reports an error or, if the user option allows direct swapping, looks the box up, asks whether
 * to swap, swaps through a service request and then confirms. The owner learns the outcome through
 * OnBoxBestaetigt or OnCancelled.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Timers;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    public class BoxenBestaetigungViewModel : PageViewModel
    {
        /// <summary>
        /// One id for the progress dialog shared by the lookup and swap requests, so each result
        /// handler dismisses whatever either request showed.
        /// </summary>
        private const string ProgressDialogId = nameof(BoxenBestaetigungViewModel);

        private readonly IMengeFormatter mengeFormatter;

        private readonly IBoxenTauschenServiceRequest boxenTauschenServiceRequest;
        private readonly IFindBoxByName boxByNameServiceRequest;

        private string box;
        private WarenBuchungArtikelBoxenFuellen buchungArtikel;
        private string instruction;
        private string boxId;
        private string confirmationButtonTitle;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread. Null means no countdown is running,
        /// and both the button title and the tick handler test for that.
        /// </summary>
        private Timer countdownTimer;
        private int remainingSeconds;

        public event Action<WarenBuchungArtikelBoxenFuellen> OnBoxBestaetigt;

        public event Action OnCancelled;

        public IBoxenFuellen BoxenFuellen { get; set; }

        public string BoxId
        {
            get => boxId;
            set
            {
                // Any non-blank id ends the auto-confirmation countdown, so the page does not
                // confirm on its own once the user has entered or scanned something. The reset to
                // an empty id in UpdateValues leaves a running countdown alone.
                if (Set(ref boxId, value))
                {
                    SubmitBoxIdCommand.OnCanExecuteChanged();
                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        StopCountdown();
                    }
                }
            }
        }

        public string BoxIdTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public string ConfirmationButtonTitle
        {
            get => confirmationButtonTitle;
            private set => Set(ref confirmationButtonTitle, value);
        }

        public string CancelButtonTitle { get; }

        public WarenBuchungArtikelBoxenFuellen BuchungArtikel
        {
            get => buchungArtikel;
            set
            {
                // The setter raises no change notification itself. Instead it recomputes every
                // displayed value, including restarting or stopping the countdown.
                buchungArtikel = value;
                UpdateValues();
            }
        }

        public string Box
        {
            get => box;
            private set => Set(ref box, value);
        }

        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }

        public string Instruction
        {
            get => instruction;
            set => Set(ref instruction, value);
        }

        public RelayCommand SubmitBoxIdCommand { get; }

        public BoxenBestaetigungViewModel(IPageViewModelParams parameters, IBoxenFuellen boxenFuellen, IMengeFormatter mengeFormatter, IBoxenTauschenServiceRequest boxenTauschenServiceRequest, IFindBoxByName boxByNameServiceRequest) : base(parameters)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            this.boxenTauschenServiceRequest = boxenTauschenServiceRequest ?? throw new ArgumentNullException(nameof(boxenTauschenServiceRequest));
            this.boxByNameServiceRequest = boxByNameServiceRequest ?? throw new ArgumentNullException(nameof(boxByNameServiceRequest));
            ConfirmationCommand = CreateCommand(Confirm, nameof(ConfirmationCommand));
            SubmitBoxIdCommand = CreateCommand(SubmitBoxId, IsSubmitBoxIdCommandButtonEnabled, nameof(SubmitBoxIdCommand));
            CancelCommand = CreateCommand(Cancel, nameof(CancelCommand));
            BoxIdTitle = LocalizationProvider.Localize("BoxenBestaetigung_BoxId");
            SubmitButtonText = LocalizationProvider.Localize("BoxenBestaetigung_Submit_Button_Title");
            CancelButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Cancel_Button_Title");
            // Focus is requested for the box id field so input can be entered straight away.
            DesiredFocusIdentifier = nameof(BoxId);
        }

        public bool IsSubmitBoxIdCommandButtonEnabled()
        {
            if (String.IsNullOrWhiteSpace(BoxId))
            {
                return false;
            }
            return true;
        }

        public void BroadcastBox()
        {
            var artikelInfo = BuchungArtikel?.ArtikelInfo;
            if (artikelInfo == null)
            {
                return;
            }

            // A quantity of 1 uses the short message that names only the box; any other quantity
            // also includes the amount.
            string message = MengenUtils.IsMengeEqualTo(artikelInfo.Menge, 1)
                ? LocalizationProvider.Localize("BoxenBestaetigung_Message", Box)
                : LocalizationProvider.Localize("BoxenBestaetigung_Message_Menge", artikelInfo.Menge, Box);
            TextBroadcastService.Broadcast(TextBroadcastType.Info, null, message);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Handlers are attached only while the page is visible and detached in OnDisappearing,
            // so results from requests that finish after the page has left are not handled here.
            boxByNameServiceRequest.OnSucceeded += BoxByNameServiceRequest_OnSucceeded;
            boxByNameServiceRequest.OnThrewException += BoxByNameServiceRequest_OnThrewException;
            boxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;
            boxenTauschenServiceRequest.OnThrewException += BoxenTauschenServiceRequest_OnThrewException;
            // Recomputing on every appearance restarts the countdown from its full duration when
            // the page returns.
            UpdateValues();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            boxByNameServiceRequest.OnSucceeded -= BoxByNameServiceRequest_OnSucceeded;
            boxByNameServiceRequest.OnThrewException -= BoxByNameServiceRequest_OnThrewException;
            boxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
            boxenTauschenServiceRequest.OnThrewException -= BoxenTauschenServiceRequest_OnThrewException;
            // Leaving the page stops the countdown so it cannot confirm in the background.
            StopCountdown();
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            BoxId = input;
            // A scan replaces whatever was typed, which also stops the countdown. The submit then
            // goes through the command's can-execute check, so a blank id does nothing.
            SubmitBoxIdCommand.ExecuteIfCan();
        }

        private void Confirm()
        {
            // Stopping first nulls the timer, so a tick that is already queued fails the Enabled
            // check in the tick handler and cannot confirm a second time.
            StopCountdown();
            OnBoxBestaetigt?.Invoke(BuchungArtikel);
        }

        private void Cancel()
        {
            StopCountdown();
            OnCancelled?.Invoke();
        }

        private void SubmitBoxId()
        {
            // The comparison ignores case and surrounding spaces, so " b-12 " matches the expected
            // "B-12".
            if (BoxId.ToLower().Trim().Equals(BuchungArtikel.Item.Position.BoxPlatzName.ToLower().Trim()))
            {
                Confirm();
                return;
            }

            var userOptions = UserStateViewModel.UserState.Options;
            // Without the direct-swap option, a wrong box only shows an error and the page waits
            // for another id.
            if (!userOptions.IstPickenMobileBoxenDirektTauschen)
            {
                BroadcastWrongBoxError();
                return;
            }

            ProgressService.Show(ProgressDialogId);
            boxByNameServiceRequest.BoxName = BoxId;
            // The result arrives in BoxByNameServiceRequest_OnSucceeded or
            // BoxByNameServiceRequest_OnThrewException, and both dismiss the progress dialog.
            boxByNameServiceRequest.Refresh();
        }

        #region Box by Name
        private void BoxByNameServiceRequest_OnSucceeded()
        {
            ProgressService.Dismiss(ProgressDialogId);

            var firstBox = BuchungArtikel.Item.Position;
            BoxPlatz secondBox = boxByNameServiceRequest.Result;

            // The swap runs only if the user accepts. Cancelling leaves the page waiting for
            // another box id, with the countdown already stopped by the id that was entered.
            AlertService.DisplayAlert(
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwapBoxes_Title"),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwapBoxes_Message", firstBox.BoxPlatzName, secondBox.BoxPlatzId),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwapBoxes_AcceptButton"),
                () => BoxenTauschen(firstBox.BoxPlatzKey, secondBox.Key),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwapBoxes_CancelButton"));
        }

        private void BoxByNameServiceRequest_OnThrewException(Exception exception)
        {
            ProgressService.Dismiss(ProgressDialogId);

            // Only an exception whose exact type is NotFoundException becomes the not-found
            // message; derived types and all other errors go to the general exception handler.
            if (exception.GetType() == typeof(NotFoundException))
            {
                BroadcastBoxNotFoundError();
                return;
            }

            ExceptionHandler.HandleException(exception);
        }
        #endregion

        #region Boxen Tauschen
        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            ProgressService.Dismiss(ProgressDialogId);

            var firstBox = BuchungArtikel.Item.Position;
            // The second box is read again from the lookup request, so this relies on its Result
            // still being the box the user agreed to swap with.
            BoxPlatz secondBox = boxByNameServiceRequest.Result;
            // Redirects the article's target to the swapped box before confirming.
            BoxenFuellen.BoxenFuellenArtikelInfo.BoxPlatzKey = secondBox.Key;

            AlertService.DisplayAlert(
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_Title"),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_Message", firstBox.BoxPlatzName, secondBox.BoxPlatzId),
                LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_SwappedBoxes_AcceptButton"),
                Confirm);
        }

        private void BoxenTauschenServiceRequest_OnThrewException(Exception exception)
        {
            ProgressService.Dismiss(ProgressDialogId);
            ExceptionHandler.HandleException(exception);
        }

        private void BoxenTauschen(int firstBoxId, int secondBoxId)
        {
            ProgressService.Show(ProgressDialogId);
            boxenTauschenServiceRequest.FirstBoxId = firstBoxId;
            boxenTauschenServiceRequest.SecondBoxId = secondBoxId;
            // The pick list key is read from the shared BoxenFuellen data at the moment the swap
            // is requested.
            boxenTauschenServiceRequest.PicklistenId = BoxenFuellen.BoxenFuellenDaten.PicklisteKey;
            boxenTauschenServiceRequest.Refresh();
        }
        #endregion

        #region BroadcastMessages
        private void BroadcastWrongBoxError()
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_WrongBox_Message"));
        }

        private void BroadcastBoxNotFoundError()
        {
            TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("BoxenFuellen_BoxenBestaetigung_BoxNotFound_Message"));
        }
        #endregion

        private void UpdateValues()
        {
            var buchungArtikel = BuchungArtikel;
            if (buchungArtikel == null)
            {
                return;
            }

            BoxId = string.Empty;
            Box = BuchungArtikel.Item.Position.BoxPlatzName;
            string menge = mengeFormatter.FormatMenge(buchungArtikel.ArtikelInfo.Menge);
            Instruction = LocalizationProvider.Localize("BoxenBestaetigung_Instruction", menge, buchungArtikel.Artikel.Nummer);

            // When auto confirmation is off, any countdown left over from an earlier article is
            // stopped.
            if (SettingsData.AutoBoxenBestaetigungEnabled)
            {
                StartCountdown();
            }
            else
            {
                StopCountdown();
            }

            // This runs last, after Box and the countdown state are set, because the title shows
            // both.
            UpdateConfirmationButtonTitle();
        }

        private void StartCountdown()
        {
            // The duration is in milliseconds and truncated to whole seconds: 5000 gives 5 and
            // 2500 gives 2. A value under 1000 gives 0, which the first tick turns into a
            // confirmation after one second.
            remainingSeconds = SettingsData.BoxenBestaetigungDuration / 1000;
            // The previous timer is stopped before it is replaced, so two timers do not tick
            // together.
            countdownTimer?.Stop();
            countdownTimer = new Timer(1000);
            countdownTimer.Elapsed += CountdownTimer_Elapsed;
            countdownTimer.Start();
        }

        private void StopCountdown()
        {
            if (countdownTimer != null)
            {
                countdownTimer.Stop();
                countdownTimer = null;
                // The title falls back to the plain text only when a countdown was actually
                // running.
                UpdateConfirmationButtonTitle();
            }
        }

        private void CountdownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (countdownTimer?.Enabled == true)
            {
                // With 5 seconds, the ticks show 4, 3, 2 and 1 on the button, and the fifth tick
                // confirms. Math.Max keeps the count from going below zero.
                remainingSeconds = Math.Max(0, remainingSeconds - 1);
                if (remainingSeconds == 0)
                {
                    // Both the confirmation and the title update change bound state, so they are
                    // moved off the timer thread onto the main thread.
                    DispatchToMainThread(Confirm);
                }
                else
                {
                    DispatchToMainThread(UpdateConfirmationButtonTitle);
                }
            }
        }

        private void UpdateConfirmationButtonTitle()
        {
            // The countdown text appears only while auto confirmation is on and a timer exists,
            // for example box B-12 with 3 seconds left.
            if (SettingsData.AutoBoxenBestaetigungEnabled && countdownTimer != null)
            {
                ConfirmationButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Confirmation_Countdown_Button_Title", Box, remainingSeconds);
            }
            else
            {
                ConfirmationButtonTitle = LocalizationProvider.Localize("BoxenBestaetigung_Confirmation_Button_Title", Box);
            }
        }
    }
}

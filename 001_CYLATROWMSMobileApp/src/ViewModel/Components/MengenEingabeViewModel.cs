/*
 * Holds the state of a quantity input: the quantity Menge, its optional bounds, the text shown for
 * it, the input mode and which keypad layout is visible. Each assignment to Menge must pass
 * IsValidMenge, and a value that fails is dropped without notice. An accepted value updates
 * EntryText through the formatter and refreshes the plus and minus commands. A typed digit is
 * appended to EntryText and parsed while a two-second appending window is open, and each digit
 * starts a new window. The layout follows the EingabeLayout setting through a PropertyChanged
 * subscription that Dispose removes again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MengenEingabeViewModel : BaseViewModel
    {
        private readonly IMengeParser mengeParser;
        private readonly IMengeFormatter mengeFormatter;

        /// <summary>
        /// ToggleMengenMode cycles through these modes in this order. SetAvailableMengenModes
        /// replaces the list and never leaves it empty.
        /// </summary>
        private readonly List<MengenEingabeMode> availableMengenModes;

        private double menge;
        private bool isEnabled;
        private string entryText;
        private bool isNumberAppendingActive;
        /// <summary>
        /// Cancels the pending end of the current appending window; a new source replaces it each
        /// time a window starts.
        /// </summary>
        private CancellationTokenSource numberAppendingCancellationTokenSource;

        private MengenEingabeMode currentMengenMode;

        private MengenEingabeLayout currentLayout;
        private bool isDefaultMengenEingabeVisible;
        private bool isAdditionalMengeNumPadRowVisible;
        private bool isMengenEingabeVerticalNumPadVisible;
        private bool isMengenEingabeVisible;
        private double? minMenge;
        private double? maxMenge;

        public MengenEingabeViewModel(IBaseViewModelParams parameters, IMengeParser mengeParser,
            IMengeFormatter mengeFormatter) :
            base(parameters)
        {
            this.mengeParser = mengeParser ?? throw new ArgumentNullException(nameof(mengeParser));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            menge = 1;
            isEnabled = true;
            isMengenEingabeVisible = true;

            availableMengenModes = new List<MengenEingabeMode>
            {
                MengenEingabeMode.Manual, MengenEingabeMode.Locked, MengenEingabeMode.List
            };

            currentMengenMode = MengenEingabeMode.Manual;

            // The subscription lasts for the object's lifetime and is removed in Dispose.
            SettingsData.PropertyChanged += SettingsData_PropertyChanged;

            // The CurrentLayout setter computes the visibility flags, using isMengenEingabeVisible
            // as already set above.
            UpdateCurrentLayout();

            CleanButtonText = LocalizationProvider.Localize("MengenEingabe_Clean_Button_Title");

            UpdateEntryText();

            ToggleMengenModeCommand = CreateCommand(ExecuteToggleMengenMode, nameof(ToggleMengenMode));

            MinusCommand = CreateCommand(ExecuteMinusCommand, IsMinusButtonEnabled, nameof(MinusCommand));

            PlusCommand = CreateCommand(ExecutePlusCommand, IsPlusButtonEnabled, nameof(PlusCommand));

            CleanCommand = CreateCommand(ExecuteCleanCommand, nameof(CleanCommand));

            NumberCommand = CreateCommand(o => { HandleNumberInput((string) o); }, nameof(NumberCommand));
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                // Plus and minus both depend on IsEnabled, so both commands are refreshed only
                // when the value actually changes.
                if (Set(ref isEnabled, value))
                {
                    MinusCommand.OnCanExecuteChanged();
                    PlusCommand.OnCanExecuteChanged();
                }
            }
        }

        public double Menge
        {
            get => menge;
            set
            {
                // An invalid value is ignored and Menge keeps its previous value, so the setter
                // gives callers no sign of whether it was accepted.
                if (IsValidMenge(value))
                {
                    Set(ref menge, value);
                    UpdateEntryText();
                    MinusCommand.OnCanExecuteChanged();
                    PlusCommand.OnCanExecuteChanged();
                }
            }
        }

        public double? MinMenge
        {
            get => minMenge;
            set
            {
                // Changing a bound does not recheck the current Menge; it only affects later
                // assignments and the button states.
                Set(ref minMenge, value);
                MinusCommand.OnCanExecuteChanged();
            }
        }

        public double? MaxMenge
        {
            get => maxMenge;
            set
            {
                Set(ref maxMenge, value);
                PlusCommand.OnCanExecuteChanged();
            }
        }

        public string EntryText
        {
            get => entryText;
            private set => Set(ref entryText, value);
        }

        public bool IsNumberAppendingActive
        {
            get => isNumberAppendingActive;
            // Every true assignment restarts the two-second window, even when the flag is already
            // true; false cancels it.
            private set
            {
                Set(ref isNumberAppendingActive, value);

                if (value)
                {
                    StartNumberAppendingTimer();
                }
                else
                {
                    StopNumberAppendingTimer();
                }
            }
        }

        public string CleanButtonText { get; }

        public bool IsDefaultMengenEingabeVisible
        {
            get => isDefaultMengenEingabeVisible;
            set => Set(ref isDefaultMengenEingabeVisible, value);
        }

        public bool IsAdditionalMengeNumPadRowVisible
        {
            get => isAdditionalMengeNumPadRowVisible;
            set => Set(ref isAdditionalMengeNumPadRowVisible, value);
        }

        public bool IsMengenEingabeVerticalNumPadVisible
        {
            get => isMengenEingabeVerticalNumPadVisible;
            set => Set(ref isMengenEingabeVerticalNumPadVisible, value);
        }

        public bool IsMengenEingabeVisible
        {
            get => isMengenEingabeVisible;
            set
            {
                if (Set(ref isMengenEingabeVisible, value))
                {
                    UpdateEingabeVisibilities();
                }
            }
        }

        public MengenEingabeLayout CurrentLayout
        {
            get => currentLayout;
            set
            {
                Set(ref currentLayout, value);
                UpdateEingabeVisibilities();
            }
        }

        public MengenEingabeMode CurrentMengenMode
        {
            get => currentMengenMode;
            set => Set(ref currentMengenMode, value);
        }

        public RelayCommand ToggleMengenModeCommand { get; }
        public RelayCommand MinusCommand { get; }
        public RelayCommand PlusCommand { get; }
        public RelayCommand CleanCommand { get; }
        public RelayCommand NumberCommand { get; }

        public void SetAvailableMengenModes(params MengenEingabeMode[] modes)
        {
            if (modes.Length == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(modes), "At least one mode has to be provided");
            }

            availableMengenModes.Clear();
            availableMengenModes.AddRange(modes);

            // If the current mode is not among the new modes, the first given mode becomes
            // current; otherwise the mode is kept.
            if (!availableMengenModes.Contains(CurrentMengenMode))
            {
                CurrentMengenMode = availableMengenModes.First();
            }
        }

        public override void Reset()
        {
            base.Reset();

            // A locked quantity survives a reset; in every other mode the quantity goes back to 1.
            if (CurrentMengenMode != MengenEingabeMode.Locked)
            {
                Menge = 1;
            }
        }

        public void HandleMengenSelection(double menge, double? mengeAufLagerplatz = null)
        {
            // Example for Manual: with the input hidden, menge 0.5 gives 0.5 and menge 5 gives 1;
            // with the input visible the result is 1. Locked only lowers the kept quantity to what
            // the storage place holds, so Menge 8 with 5 on the place gives 5. List takes menge as
            // given. Each result still has to pass IsValidMenge.
            switch (CurrentMengenMode)
            {
                case MengenEingabeMode.Manual:
                    Menge = IsMengenEingabeVisible ? 1 : Math.Min(1, menge);
                    break;
                case MengenEingabeMode.Locked:
                    if (mengeAufLagerplatz != null)
                    {
                        Menge = Math.Min(Menge, mengeAufLagerplatz.Value);
                    }
                    break;
                case MengenEingabeMode.List:
                    Menge = menge;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && SettingsData != null)
            {
                SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            }

            base.Dispose(disposing);
        }

        private void ToggleMengenMode()
        {
            // IndexOf returns -1 for a mode not in the list, which wraps to index 0. Example: with
            // Manual, Locked, List and List current, (2 + 1) % 3 = 0 selects Manual.
            int newIndex = (availableMengenModes.IndexOf(CurrentMengenMode) + 1) % availableMengenModes.Count;
            CurrentMengenMode = availableMengenModes[newIndex];
        }

        private void HandleNumberInput(string input)
        {
            try
            {
                string resultingText;
                if (IsNumberAppendingActive)
                {
                    // Append the new number to the entry text
                    resultingText = EntryText + input;
                }
                else
                {
                    // Use the new number as entry text
                    resultingText = input;
                }

                // If the parser throws, the catch below leaves Menge and the window unchanged. A
                // parsed value that fails IsValidMenge is dropped by the setter, but the window
                // still opens. Example: EntryText "1" inside the window plus input "2" parses
                // "12".
                Menge = mengeParser.ParseMenge(resultingText);

                // Opening the window after each parse lets the next digit within two seconds
                // extend the number.
                IsNumberAppendingActive = true;
            }
            catch (Exception)
            {
                // Ignore when entering an invalid mengen input
            }
        }

        private void Clean()
        {
            Menge = 1;
        }

        private void UpdateEntryText()
        {
            EntryText = mengeFormatter.FormatMenge(Menge);
        }

        /// <summary>
        /// The maximum is checked first. With a MinMenge set, the lower bound is inclusive; without
        /// one, the value must be above zero. Example: with MaxMenge 10 and no MinMenge, 0 and 11
        /// are rejected and 10 is accepted; MinMenge 0 would admit 0.
        /// </summary>
        private bool IsValidMenge(double value)
        {
            if (MaxMenge != null)
            {
                if (value > MaxMenge.Value)
                {
                    return false;
                }
            }

            if (MinMenge != null)
            {
                return value >= MinMenge.Value;
            }

            return value > 0;
        }

        private bool IsPlusButtonEnabled()
        {
            // Plus is enabled only if a full step of one stays valid. With MaxMenge 10 and Menge
            // 9.5 it is disabled, although IncrementValue would clamp to 10.
            return IsEnabled && IsValidMenge(Menge + 1);
        }

        private bool IsMinusButtonEnabled()
        {
            return IsEnabled && IsValidMenge(Menge - 1);
        }

        private void DecrementValue()
        {
            // The result is clamped to MinMenge, or to 1 without a bound. Example: Menge 1.5 with
            // no MinMenge gives Math.Max(1, 0.5) = 1.
            Menge = Math.Max(MinMenge ?? 1, Menge - 1);
        }

        private void IncrementValue()
        {
            if (MaxMenge != null)
            {
                Menge = Math.Min(MaxMenge.Value, Menge + 1);
            }
            else
            {
                Menge += 1;
            }
        }

        private void StartNumberAppendingTimer()
        {
            numberAppendingCancellationTokenSource?.Cancel();

            numberAppendingCancellationTokenSource = new CancellationTokenSource();

            // The continuation runs only when the delay completes without cancellation, and it
            // runs on the synchronization context captured here. This method therefore needs a
            // thread that has one, such as the UI thread. The continuation then closes the window.
            Task.Delay(2000, numberAppendingCancellationTokenSource.Token).ContinueWith(t =>
                {
                    if (!t.IsCanceled)
                    {
                        IsNumberAppendingActive = false;
                    }
                }, numberAppendingCancellationTokenSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void StopNumberAppendingTimer()
        {
            numberAppendingCancellationTokenSource?.Cancel();
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to EingabeLayout updates the layout; other settings are ignored.
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout)))
            {
                UpdateCurrentLayout();
            }
        }

        private void UpdateCurrentLayout()
        {
            // A missing settings object falls back to the default layout, Layout1.
            CurrentLayout = SettingsData?.EingabeLayout ?? Config.MengenEingabeLayoutDefault;
        }

        private void UpdateEingabeVisibilities()
        {
            // Layout1 shows only the default input, Layout2 adds the extra keypad row, and Layout3
            // shows only the vertical keypad. When the input is hidden, all three flags are false.
            IsDefaultMengenEingabeVisible = IsMengenEingabeVisible &&
                                            (CurrentLayout == MengenEingabeLayout.Layout1 ||
                                             CurrentLayout == MengenEingabeLayout.Layout2);
            IsAdditionalMengeNumPadRowVisible = IsMengenEingabeVisible &&
                                                CurrentLayout == MengenEingabeLayout.Layout2;
            IsMengenEingabeVerticalNumPadVisible = IsMengenEingabeVisible &&
                                                   CurrentLayout == MengenEingabeLayout.Layout3;
        }

        #region ExecuteCommands

        private void ExecuteToggleMengenMode()
        {
            SoundPlayService.PlaySound(SoundPlaySound.Control);
            ToggleMengenMode();
        }

        private void ExecuteMinusCommand()
        {
            DecrementValue();
            // Plus, minus and clean close the appending window, so the next digit starts a new
            // number instead of being appended.
            IsNumberAppendingActive = false;
        }

        private void ExecutePlusCommand()
        {
            IncrementValue();
            IsNumberAppendingActive = false;
        }

        private void ExecuteCleanCommand()
        {
            Clean();
            IsNumberAppendingActive = false;
        }

        #endregion
    }
}

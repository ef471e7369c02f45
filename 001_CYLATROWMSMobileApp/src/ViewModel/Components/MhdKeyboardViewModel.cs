using System;
using System.Globalization;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Keypad for a best-before date, typed as day, month and year: the separator key, or a full
    /// component (two digits for day and month, four for the year), moves on to the next one.
    /// </summary>
    public class MhdKeyboardViewModel : BaseViewModel
    {
        private const string Separator = ".";

        private string entryText = string.Empty;
        private string placeholder;

        public MhdKeyboardViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
            CleanButtonText = LocalizationProvider.Localize("MhdKeyboard_Clean_Button_Title");
            CancelButtonText = LocalizationProvider.Localize("MhdKeyboard_Cancel_Button_Title");
            OkButtonText = LocalizationProvider.Localize("MhdKeyboard_Ok_Button_Title");
            SeparatorButtonText = Separator;

            NumberCommand = CreateCommand(o => HandleNumberInput((string)o), nameof(NumberCommand));
            CleanCommand = CreateCommand(Clean, nameof(CleanCommand));
            CancelCommand = CreateCommand(() => OnCancel?.Invoke(), nameof(CancelCommand));
            OkCommand = CreateCommand(Submit, nameof(OkCommand));

            Reset(null);
        }

        /// <summary>
        /// Raised by the cancel key; the date stays as it was.
        /// </summary>
        public event Action OnCancel;

        /// <summary>
        /// Raised by the OK key with the typed date, or null when nothing was typed.
        /// </summary>
        public event Action<DateTime?> OnInput;

        public string EntryText
        {
            get => entryText;
            private set
            {
                if (Set(ref entryText, value))
                {
                    OnPropertyChanged(nameof(IsPlaceholderVisible));
                    OnPropertyChanged(nameof(CurrentComponent));
                }
            }
        }

        /// <summary>
        /// The date the keypad was opened with, or the expected format; shown until something is
        /// typed.
        /// </summary>
        public string Placeholder
        {
            get => placeholder;
            private set => Set(ref placeholder, value);
        }

        public bool IsPlaceholderVisible => string.IsNullOrEmpty(EntryText);

        /// <summary>
        /// The component the next digit goes to.
        /// </summary>
        public MhdKeyboardComponent CurrentComponent => (MhdKeyboardComponent)EntryText.Count(c => c.ToString() == Separator);

        public string SeparatorButtonText { get; }
        public string CleanButtonText { get; }
        public string CancelButtonText { get; }
        public string OkButtonText { get; }

        public RelayCommand NumberCommand { get; }
        public RelayCommand CleanCommand { get; }
        public RelayCommand CancelCommand { get; }
        public RelayCommand OkCommand { get; }

        /// <summary>
        /// Empties the keypad for a new input; the given date is shown until something is typed.
        /// </summary>
        public void Reset(DateTime? mhd)
        {
            Clean();
            Placeholder = mhd.HasValue
                ? DateTimeFormatter.ToShortDate(mhd.Value)
                : LocalizationProvider.Localize("MhdKeyboard_Placeholder");
        }

        private void Clean()
        {
            EntryText = string.Empty;
        }

        private void HandleNumberInput(string input)
        {
            string currentText = EntryText.Split(Separator[0]).Last();
            if (input == Separator)
            {
                // The year is the last component, and an empty component cannot be closed.
                if (CurrentComponent != MhdKeyboardComponent.Year && currentText.Length > 0)
                {
                    EntryText += Separator;
                }
                return;
            }

            int maxLength = CurrentComponent == MhdKeyboardComponent.Year ? 4 : 2;
            if (currentText.Length >= maxLength)
            {
                return;
            }

            EntryText += input;
            if (currentText.Length + 1 == maxLength && CurrentComponent != MhdKeyboardComponent.Year)
            {
                EntryText += Separator;
            }
        }

        private void Submit()
        {
            if (string.IsNullOrEmpty(EntryText))
            {
                OnInput?.Invoke(null);
                return;
            }

            // A two-digit year counts as 20xx up to the culture's two-digit year limit.
            if (DateTime.TryParseExact(EntryText, new[] { "d.M.yyyy", "d.M.yy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var mhd))
            {
                OnInput?.Invoke(mhd);
            }
            else
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_Mhd_Falsches_Datum", DateTimeFormatter.ToShortDate(DateTime.Now)));
            }
        }
    }
}

using System;
using System.Text.RegularExpressions;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Keypad for a quantity: digits and the operators *, + and - are typed as text and calculated
    /// from left to right on OK. A text that starts with an operator is applied to the previous
    /// quantity, so "+5" on 3 gives 8.
    /// </summary>
    public class MengeKeyboardViewModel : BaseViewModel
    {
        private readonly IMengeParser mengeParser;
        private readonly IMengeFormatter mengeFormatter;

        private string entryText = string.Empty;
        private double previousMenge;

        public MengeKeyboardViewModel(IBaseViewModelParams parameters, IMengeParser mengeParser, IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            this.mengeParser = mengeParser ?? throw new ArgumentNullException(nameof(mengeParser));
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            // The separator key shows the locale's decimal separator, which the parser expects.
            SeparatorButtonText = LocalizationProvider.Locale?.NumberFormat.NumberDecimalSeparator;
            CleanButtonText = LocalizationProvider.Localize("MengeKeyboard_Clean_Button_Title");
            CancelButtonText = LocalizationProvider.Localize("MengeKeyboard_Cancel_Button_Title");
            OkButtonText = LocalizationProvider.Localize("MengeKeyboard_Ok_Button_Title");

            NumberCommand = CreateCommand(o => HandleNumberInput((string)o), nameof(NumberCommand));
            FunctionCommand = CreateCommand(o => EntryText += (string)o, nameof(FunctionCommand));
            CleanCommand = CreateCommand(Clean, nameof(CleanCommand));
            CancelCommand = CreateCommand(() => OnCancel?.Invoke(), nameof(CancelCommand));
            OkCommand = CreateCommand(() => OnInput?.Invoke(CalculateMenge()), nameof(OkCommand));
        }

        /// <summary>
        /// Raised by the cancel key; the quantity stays as it was.
        /// </summary>
        public event Action OnCancel;

        /// <summary>
        /// Raised by the OK key with the calculated quantity, or null when nothing or no valid
        /// calculation was typed.
        /// </summary>
        public event Action<double?> OnInput;

        public string EntryText
        {
            get => entryText;
            private set
            {
                if (Set(ref entryText, value))
                {
                    OnPropertyChanged(nameof(IsPlaceholderVisible));
                }
            }
        }

        /// <summary>
        /// The quantity the keypad was opened with; it is shown until something is typed.
        /// </summary>
        public double PreviousMenge
        {
            get => previousMenge;
            set
            {
                if (Set(ref previousMenge, value))
                {
                    OnPropertyChanged(nameof(Placeholder));
                }
            }
        }

        public string Placeholder => mengeFormatter.FormatMenge(PreviousMenge);

        public bool IsPlaceholderVisible => string.IsNullOrEmpty(EntryText);

        public string SeparatorButtonText { get; }
        public string CleanButtonText { get; }
        public string CancelButtonText { get; }
        public string OkButtonText { get; }

        public RelayCommand NumberCommand { get; }
        public RelayCommand FunctionCommand { get; }
        public RelayCommand CleanCommand { get; }
        public RelayCommand CancelCommand { get; }
        public RelayCommand OkCommand { get; }

        public void Clean()
        {
            EntryText = string.Empty;
        }

        private void HandleNumberInput(string input)
        {
            // The separator key sends "."; the text keeps the locale's separator.
            EntryText += input == "." ? SeparatorButtonText : input;
        }

        private double? CalculateMenge()
        {
            if (string.IsNullOrEmpty(EntryText))
            {
                return null;
            }

            // "3*4+1" splits into 3, *, 4, +, 1; "+5" into an empty first part, +, 5.
            string[] parts = Regex.Split(EntryText, @"([*+\-])");
            try
            {
                double menge = parts[0].Length == 0 ? PreviousMenge : mengeParser.ParseMenge(parts[0]);
                for (int i = 1; i + 1 < parts.Length; i += 2)
                {
                    double operand = mengeParser.ParseMenge(parts[i + 1]);
                    switch (parts[i])
                    {
                        case "*":
                            menge *= operand;
                            break;
                        case "+":
                            menge += operand;
                            break;
                        case "-":
                            menge -= operand;
                            break;
                    }
                }

                return menge;
            }
            catch (FormatException)
            {
                // An operator without a number after it, such as "3+", gives no quantity.
                return null;
            }
        }
    }
}

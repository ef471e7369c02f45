/*
 * Drives a purchase-price entry screen. Keypad input is appended to EinkaufswertText. Every change
 * to the text is parsed into Result. Result decides whether OK is enabled, and OK passes the value
 * to the injected IBaseWareneingang through EnterEinkaufswert. Clean empties the text, so parsing
 * fails, the error message is broadcast and Result becomes null.
 */
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class EnterEinkaufspreisViewModel : PageViewModel
    {
        private readonly IBaseWareneingang wareneingang;

        public EnterEinkaufspreisViewModel(IPageViewModelParams parameters, IBaseWareneingang wareneingang) : base(parameters)
        {
            this.wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));

            this.EkTitle = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_Title");
            // The ?. operator leaves the separator button text null when no Locale is set.
            SeparatorButtonText = LocalizationProvider.Locale?.NumberFormat.NumberDecimalSeparator;
            OkButtonText = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_SubmitButton");
            CleanButtonText = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_CleanButton");

            // OK can only execute while IsSubmitEkButtonEnabled returns true. The Result setter
            // raises OnCanExecuteChanged, so the button state is re-evaluated on every keystroke.
            OkCommand = CreateCommand(SubmitEk, IsSubmitEkButtonEnabled);
            CleanCommand = CreateCommand(Clean);
            NumberCommand = CreateCommand(o => HandleNumberInput((string) o));
        }

        public string EkTitle { get; set; }

        public double? Result
        {
            get => result;
            private set
            {
                Set(ref result, value);
                OkCommand.OnCanExecuteChanged();
            }
        }

        public string EinkaufswertText 
        {
            get => einkaufswertText;
            private set
            {
                // Parsing and broadcasting happen only when Set returns true.
                if (Set(ref einkaufswertText, value))
                {

                    // Example: keys 1 then 5 give "15", so Result is 15. After Clean the text is
                    // "", TryParse fails, the error is broadcast and Result is null.
                    if (double.TryParse(value, out var result))
                        Result = result;
                    else
                    {
                        TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_EinkaufspreisEmpty"));
                        Result = null;
                    }

                }
            } 
        }

        public string CleanButtonText { get; }
        public string OkButtonText { get; }
        public string SeparatorButtonText { get; }
        public RelayCommand OkCommand { get; }
        public RelayCommand CleanCommand { get; }
        public RelayCommand NumberCommand { get; }

        private string einkaufswertText;
        private double? result;

        /// <summary>
        /// Reading Result.Value depends on OK being enabled only when Result has a value.
        /// </summary>
        private void SubmitEk() => wareneingang.EnterEinkaufswert(Result.Value);

        /// <summary>
        /// A null Result, or a parsed value of 0 or less (for example "0"), keeps OK disabled.
        /// </summary>
        private bool IsSubmitEkButtonEnabled() => Result.HasValue ? Result.Value > 0 : false;

        private void Clean() => EinkaufswertText = string.Empty;

        /// <summary>
        /// The command parameter is cast to string. Appending to a null field yields just the
        /// input, so the first key press starts the text.
        /// </summary>
        private void HandleNumberInput(string input) => EinkaufswertText += input;
    }
}

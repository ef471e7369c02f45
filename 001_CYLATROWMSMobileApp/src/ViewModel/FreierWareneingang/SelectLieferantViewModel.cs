/*
 * Supplier selection page for a free goods receipt. It shows a supplier list sub view model and a
 * delivery-note field, and allows continuing only once a supplier is chosen. On each appearance it
 * resets the previous supplier and order state, refreshes the Lieferschein binding, subscribes to
 * the list's selection and error events, and reloads the list. OnDisappearing removes those
 * subscriptions, so the two must stay paired to avoid duplicate handlers. Selecting a supplier
 * stores it on IFreierWareneingang and re-evaluates the continue command, which runs the process's
 * Continue callback.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.FreierWareneingang
{
    public class SelectLieferantViewModel : PageViewModel
    {
        public SelectLieferantViewModel(IPageViewModelParams parameters, IFreierWareneingang wareneingang)
            : base(parameters)
        {
            Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            LieferantenViewModel = CreateSubViewModel<LieferantenServiceListRequestListViewModel>();

            Title = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_Title");
            LieferscheinTitle = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_Lieferschein");
            // Formatted once with the order number present at construction, so a later value is
            // not shown.
            ContinueButtonText = LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_ContinueButton",
                Wareneingang.LieferantBestellungNr);

            // Whether the command can run comes from IsContinueButtonEnabled, which is
            // re-evaluated only when the selection handler calls OnCanExecuteChanged.
            ContinueCommand = CreateCommand(Continue, IsContinueButtonEnabled);
        }

        public IFreierWareneingang Wareneingang { get; }

        public LieferantenServiceListRequestListViewModel LieferantenViewModel { get; set; }

        public string Lieferschein
        {
            // Reads as an empty string when there is no Wareneingang or no delivery note, so the
            // bound field never gets null.
            get => Wareneingang?.Lieferschein ?? string.Empty;
            set => Wareneingang.Lieferschein = value;
        }

        public string LieferscheinTitle { get; }

        public string ContinueButtonText { get; }

        public RelayCommand ContinueCommand { get; }

        public override void Reset()
        {
            base.Reset();

            Wareneingang.ResetLieferantBestellung();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            Wareneingang.ResetLieferantBestellung();
            // Raised after the reset so the bound field reads Lieferschein from Wareneingang
            // again.
            OnPropertyChanged(nameof(Lieferschein));

            LieferantenViewModel.OnSelectedItemChanged += LieferantenViewModel_OnSelectedItemChanged;
            LieferantenViewModel.ServiceListRequest.OnThrewException += LieferantenViewModel_OnThrewException;

            // The list is loaded only after the handlers are attached, so an early failure still
            // reaches the error handler.
            LieferantenViewModel.ServiceRequest.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            LieferantenViewModel.OnSelectedItemChanged -= LieferantenViewModel_OnSelectedItemChanged;
            LieferantenViewModel.ServiceListRequest.OnThrewException -= LieferantenViewModel_OnThrewException;
        }

        private void LieferantenViewModel_OnSelectedItemChanged(LieferantViewModel obj)
        {
            // A null selection clears the supplier, which disables the continue command again.
            Wareneingang.Lieferant = obj?.Lieferant;
            ContinueCommand.OnCanExecuteChanged();
        }

        private void LieferantenViewModel_OnThrewException(Exception obj)
        {
            if (obj.GetType() == typeof(NotFoundException))
            {
                // Finding no supplier is shown as an info message rather than passed to the
                // exception handler.
                TextBroadcastService.Broadcast(TextBroadcastType.Info,
                    LocalizationProvider.Localize("FreierWareneingang_SelectLieferant_NoLieferandFound"));
            }
            else
            {
                ExceptionHandler.HandleException(obj);
            }
        }

        private bool IsContinueButtonEnabled() => Wareneingang.Lieferant != null;

        /// <summary>
        /// Does nothing when no Continue callback has been set on the process.
        /// </summary>
        private void Continue() => Wareneingang.Continue?.Invoke();
    }
}

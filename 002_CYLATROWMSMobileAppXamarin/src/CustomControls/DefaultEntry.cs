/*
 * Extends the text entry so a view model can find and focus it. Whenever the binding context
 * changes, it unregisters from the previous BaseViewModel and registers with the new one, which
 * can then call SetFocus with an identifier that is matched against FocusId. Pressing return runs
 * CompletedCommand shortly afterwards. Gaining focus runs the commands of attached tap gesture
 * recognizers and then gives the focus up again. Dispose only detaches the two event handlers
 * wired in the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls {
    public sealed class DefaultEntry : Entry, IViewModelControl, IDisposable {
        public static readonly BindableProperty CompletedCommandProperty = BindableProperty.Create("CompletedCommand", typeof(ICommand), typeof(DefaultEntry), null, BindingMode.OneWay, null);

        public static readonly BindableProperty KeyboardCanBeHiddenOnFocusProperty = BindableProperty.Create("KeyboardCanBeHiddenOnFocus", typeof(bool), typeof(DefaultEntry), false, BindingMode.OneWay, null);

        public static readonly BindableProperty FocusIdProperty = BindableProperty.Create("FocusId", typeof(string), typeof(DefaultEntry), null, BindingMode.OneWay, null);

        BaseViewModel baseViewModel;

        public DefaultEntry() {
            Completed += On_Completed;
            Focused += On_Focused;
        }

        public ICommand CompletedCommand {
            get => (ICommand) GetValue(CompletedCommandProperty);
            set => SetValue(CompletedCommandProperty, value);
        }

        public bool KeyboardCanBeHiddenOnFocus {
            get => (bool) GetValue(KeyboardCanBeHiddenOnFocusProperty);
            set => SetValue(KeyboardCanBeHiddenOnFocusProperty, value);
        }

        public string FocusId {
            get => (string) GetValue(FocusIdProperty);
            set => SetValue(FocusIdProperty, value);
        }

        public void Dispose() {
            Completed -= On_Completed;
            Focused -= On_Focused;
        }

        /// <summary>
        /// Returns false unless the entry is visible, enabled and has a non-empty FocusId equal to
        /// identifier. On true, the focus is only queued on the main thread, so the entry is not
        /// yet focused when this returns.
        /// </summary>
        public bool SetFocus(string identifier) {
            if (!IsVisible) {
                return false;
            }

            if (!IsEnabled) {
                return false;
            }

            var focusId = FocusId;
            if (string.IsNullOrEmpty(focusId)) {
                return false;
            }

            if (focusId != identifier) {
                return false;
            }

            Device.BeginInvokeOnMainThread(() => { Focus(); });
            return true;
        }

        public bool HasFocus() {
            return IsFocused;
        }

        public string GetFocusIdentifier() {
            return FocusId;
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            UpdateBaseViewModel();
        }

        void UpdateBaseViewModel() {
            baseViewModel?.UnregisterControl(this);

            // IsSubclassOf excludes a context whose type is exactly BaseViewModel. Any other
            // context leaves the field pointing at the old, already unregistered view model.
            if (BindingContext != null && BindingContext.GetType().IsSubclassOf(typeof(BaseViewModel))) {
                baseViewModel = (BaseViewModel) BindingContext;
                baseViewModel.RegisterControl(this);
            }
        }

        void On_Completed(object sender, EventArgs e) {
            if (CompletedCommand == null)
                return;

            if (CompletedCommand?.CanExecute(null) == false) {
                return;
            }

            // CanExecute is checked before the 50 ms delay and not again. The continuation runs
            // off the UI thread and reads CompletedCommand again, so a command replaced during the
            // delay is the one that runs.
            Task.Delay(50).ContinueWith(_ => { CompletedCommand?.Execute(null); });
        }

        void On_Focused(object sender, FocusEventArgs e) {
            if (!e.IsFocused) {
                return;
            }

            var frameTapEvents = GestureRecognizers?.OfType<TapGestureRecognizer>();
            if (frameTapEvents == null) {
                return;
            }

            var wasExecuted = false;
            // Every recognizer whose command can execute runs, not just the first. If at least one
            // ran, focus is released afterwards on the main thread.
            foreach (var tapEvent in frameTapEvents) {
                if (tapEvent.Command?.CanExecute(tapEvent.CommandParameter) == true) {
                    tapEvent.Command.Execute(tapEvent.CommandParameter);
                    wasExecuted = true;
                }
            }

            if (wasExecuted) {
                Device.BeginInvokeOnMainThread(Unfocus);
            }
        }
    }
}

/*
 * A Xamarin.Forms picker that joins view-model driven focus handling. When its binding context is
 * a subclass of BaseViewModel, it registers itself with that view model. The view model can then
 * ask it, by identifier, to take focus through SetFocus. The control answers only when it is
 * visible and its FocusId matches, and it queues the actual Focus call on the main thread.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultPicker : global::Xamarin.Forms.Picker, IViewModelControl
    {
        public static readonly BindableProperty FocusIdProperty =
            BindableProperty.Create(nameof(FocusId), typeof(string), typeof(DefaultPicker), null, BindingMode.OneWay);

        public string FocusId
        {
            get => (string)GetValue(FocusIdProperty);
            set => SetValue(FocusIdProperty, value);
        }

        public bool IsDropDownOpen { get; set; }

        private BaseViewModel baseViewModel;

        public DefaultPicker()
        {
            // On iOS the selection is committed only when the user finishes with the picker, not
            // while the wheel is scrolling.
            On<iOS>().SetUpdateMode(UpdateMode.WhenFinished);

        }

        public bool SetFocus(string identifier)
        {
            if (!IsVisible)
                return false;

            var focusIdentifier = FocusId;

            if (string.IsNullOrEmpty(focusIdentifier))
                return false;

            // check it
            if (focusIdentifier != identifier)
                return false;

            // Focus is posted rather than called, so true means the request was queued, not that
            // focus was already gained.
            Device.BeginInvokeOnMainThread(() => { Focus(); });

            return true;
        }

        public bool HasFocus()
        {
            // Nothing in this class sets IsDropDownOpen, so it only counts toward focus when
            // something outside sets it.
            return IsFocused || IsDropDownOpen;
        }

        public string GetFocusIdentifier()
        {
            return FocusId;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            UpdateBaseViewModel();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == SelectedIndexProperty.PropertyName)
            {
                // A new selection changes the shown text, so layout is asked to measure the picker
                // again.
                InvalidateMeasure();
            }
        }

        private void UpdateBaseViewModel()
        {
            // The control leaves the previous view model first, so an old context stops tracking
            // it once the binding changes.
            this.baseViewModel?.UnregisterControl(this);

            // IsSubclassOf is false for an exact BaseViewModel instance, so only derived view
            // models get the registration.
            if (BindingContext != null
                && BindingContext.GetType().IsSubclassOf(typeof(BaseViewModel)))
            {
                this.baseViewModel = (BaseViewModel)BindingContext;

                this.baseViewModel.RegisterControl(this);
            }
        }
    }
}

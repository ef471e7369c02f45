using System;
using CYLATRO.WMS.MobileApp.Core;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// A default styled button.
    /// </summary>
    public sealed class DefaultButton : Button, IDisposable
    {
        /// <summary>
        /// Binding for the <see cref="EnabledStyle"/>.
        /// </summary>
        public static readonly BindableProperty EnabledStyleProperty = BindableProperty.Create(nameof(EnabledStyle), typeof(Style), typeof(DefaultButton), null, BindingMode.TwoWay);

        /// <summary>
        /// Binding for the <see cref="DisabledStyle"/>.
        /// </summary>
        public static readonly BindableProperty DisabledStyleProperty = BindableProperty.Create(nameof(DisabledStyle), typeof(Style), typeof(DefaultButton), null, BindingMode.TwoWay);

        /// <summary>
        /// Binding for the <see cref="ActiveStyle"/>.
        /// </summary>
        public static readonly BindableProperty ActiveStyleProperty = BindableProperty.Create(nameof(ActiveStyle), typeof(Style), typeof(DefaultButton), null, BindingMode.TwoWay);

        /// <summary>
        /// Binding for the <see cref="IsActive"/>.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(DefaultButton), false, BindingMode.TwoWay);

        /// <summary>
        /// Binding for the <see cref="IsHiddenWhenDisabled"/>.
        /// </summary>
        public static readonly BindableProperty IsHiddenWhenDisabledProperty = BindableProperty.Create(nameof(IsHiddenWhenDisabled), typeof(bool), typeof(DefaultButton), false, BindingMode.TwoWay);

        /// <summary>
        /// Creates a new instance of the <see cref="DefaultButton"/> class.
        /// </summary>
        public DefaultButton() : base()
        {
            // Eventhandler
            Clicked += OnClicked;
        }

        /// <summary>
        /// Style for enabled state.
        /// </summary>
        public Style EnabledStyle
        {
            get => (Style)GetValue(EnabledStyleProperty);
            set => SetValue(EnabledStyleProperty, value);
        }

        /// <summary>
        /// Style for disabled state.
        /// </summary>
        public Style DisabledStyle
        {
            get => (Style)GetValue(DisabledStyleProperty);
            set => SetValue(DisabledStyleProperty, value);
        }

        /// <summary>
        /// Style for active state.
        /// </summary>
        public Style ActiveStyle
        {
            get => (Style)GetValue(ActiveStyleProperty);
            set => SetValue(ActiveStyleProperty, value);
        }

        /// <summary>
        /// If button is active.
        /// </summary>
        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        /// <summary>
        /// If button should be hidden when not enabled.
        /// </summary>
        public bool IsHiddenWhenDisabled
        {
            get => (bool)GetValue(IsHiddenWhenDisabledProperty);
            set => SetValue(IsHiddenWhenDisabledProperty, value);
        }

        #region IDisposable

        public void Dispose()
        {
            // Detaches the handler attached in the constructor; the button can still be clicked
            // afterwards, but the sound no longer plays.
            Clicked -= OnClicked;
        }

        #endregion

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Update local state
            UpdateStyle();
            UpdateVisibility();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The base call comes first so the Button's own handling of the change runs before the
            // restyle.
            base.OnPropertyChanged(propertyName);

            // Style inputs only restyle, the hide flag only updates visibility, and IsEnabled
            // drives both.
            if (propertyName == EnabledStyleProperty.PropertyName)
            {
                // Update state
                UpdateStyle();
            }
            else if (propertyName == DisabledStyleProperty.PropertyName)
            {
                // Update state
                UpdateStyle();
            }
            else if (propertyName == ActiveStyleProperty.PropertyName)
            {
                // Update state
                UpdateStyle();
            }
            else if (propertyName == IsActiveProperty.PropertyName)
            {
                // Update state
                UpdateStyle();
            }
            else if (propertyName == IsHiddenWhenDisabledProperty.PropertyName)
            {
                // Update state
                UpdateVisibility();
            }
            else if (propertyName == IsEnabledProperty.PropertyName)
            {
                // Update state
                UpdateStyle();
                UpdateVisibility();
            }
        }

        private void OnClicked(object sender, EventArgs e)
        {
            // The click sound and the restyle happen only when the binding context is a
            // BaseViewModel; any other context gives a silent click.
            if (BindingContext is ViewModel.Base.BaseViewModel viewModel)
            {
                viewModel.SoundPlayService.PlaySound(SoundPlaySound.Control);
                UpdateStyle();
            }
        }

        private void UpdateStyle()
        {
            // Styles set before a binding context exists are not applied; OnBindingContextChanged
            // applies them once it arrives.
            if (BindingContext == null)
            {
                return;
            }

            var stateStyle = (IsActive ? ActiveStyle : EnabledStyle);
            // Disabled takes precedence over active, so IsActive true with IsEnabled false still
            // gives DisabledStyle; ActiveStyle applies only while enabled.
            var style = IsEnabled ? stateStyle : DisabledStyle;
            // A state without a style keeps whatever Style was last applied instead of clearing
            // it.
            if (style == null)
            {
                return;
            }

            Style = style;
        }

        private void UpdateVisibility()
        {
            // IsVisible is written only while hiding is switched on; otherwise it is left to the
            // page.
            if (!IsHiddenWhenDisabled)
            {
                return;
            }

            // While hiding is on, visibility follows IsEnabled exactly.
            IsVisible = IsEnabled;
        }
    }
}

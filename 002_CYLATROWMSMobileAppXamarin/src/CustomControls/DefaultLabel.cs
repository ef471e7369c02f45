/*
 * Switches a label's Style between two bindable styles according to IsEnabled. The choice is made
 * again when the binding context changes, when either style property changes, and when IsEnabled
 * changes.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	public class DefaultLabel : Label
	{
		#region Styles

		public static readonly BindableProperty EnabledStyleProperty = BindableProperty.Create(nameof(EnabledStyle), typeof(Style), typeof(DefaultLabel), null, BindingMode.OneWay);

		public Style EnabledStyle
		{
			get => (Style)GetValue(EnabledStyleProperty);
			set => SetValue(EnabledStyleProperty, value);
		}
		
		public static readonly BindableProperty DisabledStyleProperty = BindableProperty.Create(nameof(DisabledStyle), typeof(Style), typeof(DefaultLabel), null, BindingMode.OneWay);

		public Style DisabledStyle
		{
			get => (Style)GetValue(DisabledStyleProperty);
			set => SetValue(DisabledStyleProperty, value);
		}

		#endregion

		#region Overrides
		
		/// <inheritdoc />
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			UpdateStyle();
		}
		
		/// <inheritdoc />
		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// All three cases lead to the same call, because each of them can change which style
			// should be in force.
			if (propertyName == EnabledStyleProperty.PropertyName)
			{
				UpdateStyle();
			}
			else if (propertyName == DisabledStyleProperty.PropertyName)
			{
				UpdateStyle();
			}
			else if (propertyName == nameof(IsEnabled))
			{
				UpdateStyle();
			}
		}

		#endregion

		#region Methods

		private void UpdateStyle()
		{
			// Nothing is applied before a binding context exists; the later context change calls
			// this method again.
			if (BindingContext == null)
				return;

			var style = IsEnabled
				? EnabledStyle
				: DisabledStyle;

			// A missing style for the current state keeps whatever Style is already set. For
			// example, disabling the label while DisabledStyle is null leaves the enabled style in
			// place.
			if (style == null)
				return;

			Style = style;
		}
		
		#endregion
	}
}

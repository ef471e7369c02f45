/*
 * Adds a bindable font size, defaulting to 14, to the Telerik segmented control.
 */
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultSegmentedControl : RadSegmentedControl
    {
        /// <summary>
        /// The default is written as 14.0 so it is a double that matches the declared property
        /// type.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(DefaultSegmentedControl), 14.0);

        public Double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
    }
}

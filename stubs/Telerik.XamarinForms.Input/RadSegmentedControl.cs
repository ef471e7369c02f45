// Stand-in for Telerik.XamarinForms.Input.RadSegmentedControl (Telerik UI for Xamarin): a row of
// segments, one per item of ItemsSource, of which the one at SelectedIndex is selected. Keeps the
// bound values only; no rendering.
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    /// <summary>
    /// Keeps the items, the selected index and the four segment colours as bindable values only;
    /// unlike the Telerik control, it draws no segments and no tap ever selects one, so
    /// SelectedIndex changes only when code or a binding sets it.
    /// </summary>
    public class RadSegmentedControl : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadSegmentedControl));

        /// <summary>
        /// -1 while no segment is selected; TwoWay, so a chosen segment reaches the bound value.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(RadSegmentedControl), -1, BindingMode.TwoWay);

        public static readonly BindableProperty SegmentBackgroundColorProperty =
            BindableProperty.Create(nameof(SegmentBackgroundColor), typeof(Color), typeof(RadSegmentedControl), Color.Default);

        public static readonly BindableProperty SegmentTextColorProperty =
            BindableProperty.Create(nameof(SegmentTextColor), typeof(Color), typeof(RadSegmentedControl), Color.Default);

        public static readonly BindableProperty SelectedSegmentBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedSegmentBackgroundColor), typeof(Color), typeof(RadSegmentedControl), Color.Default);

        public static readonly BindableProperty SelectedSegmentTextColorProperty =
            BindableProperty.Create(nameof(SelectedSegmentTextColor), typeof(Color), typeof(RadSegmentedControl), Color.Default);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public Color SegmentBackgroundColor
        {
            get => (Color)GetValue(SegmentBackgroundColorProperty);
            set => SetValue(SegmentBackgroundColorProperty, value);
        }

        public Color SegmentTextColor
        {
            get => (Color)GetValue(SegmentTextColorProperty);
            set => SetValue(SegmentTextColorProperty, value);
        }

        public Color SelectedSegmentBackgroundColor
        {
            get => (Color)GetValue(SelectedSegmentBackgroundColorProperty);
            set => SetValue(SelectedSegmentBackgroundColorProperty, value);
        }

        public Color SelectedSegmentTextColor
        {
            get => (Color)GetValue(SelectedSegmentTextColorProperty);
            set => SetValue(SelectedSegmentTextColorProperty, value);
        }
    }
}

/*
 * A table cell that wraps a picker. It copies its bindable ItemsSource and SelectedItem values
 * onto the inner PickerView whenever either property changes or a non-null binding context
 * arrives. The Get... overrides hand the base DefaultImageCell the labels, content view and image
 * from this cell's XAML layout, so the shared cell logic drives these controls. SelectedItem is
 * declared two-way, but the code here only pushes values into the picker and never reads the
 * picker's selection back.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultPickerCell : DefaultImageCell
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(System.Collections.IList), typeof(DefaultPickerCell),
                null, BindingMode.OneWay);

        public System.Collections.IList ItemsSource
        {
            get => (System.Collections.IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DefaultPickerCell), null,
                BindingMode.TwoWay);

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DefaultPickerCell()
        {
            // This builds the named XAML elements such as PickerView and the labels, which every
            // other method here uses.
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // With a null context nothing is pushed, so the picker keeps whatever items and
            // selection it had before.
            if (this.BindingContext != null)
            {
                // The items are set before the selection, so the selected item is matched against
                // the new list.
                UpdateItemsList();
                UpdateSelectedItem();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ItemsSourceProperty.PropertyName)
            {
                UpdateItemsList();
                // Only one property changes per call, so the method stops after the first match.
                return;
            }

            if (propertyName == SelectedItemProperty.PropertyName)
            {
                UpdateSelectedItem();
                return;
            }
        }

        /// <summary>
        /// These accessors let the base cell reach the elements defined in this cell's XAML.
        /// </summary>
        protected override Label GetDetailLabel()
        {
            return PickerCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return PickerCellTextLabel;
        }

        protected override Label GetErrorLabel()
        {
            return PickerCellErrorLabel;
        }

        protected override View GetContentView()
        {
            return PickerCellContentView;
        }

        protected override CachedImage GetCachedImage()
        {
            return PickerCellCachedImage;
        }

        private void UpdateItemsList()
        {
            // The same list reference is handed to the picker; no copy is made here.
            PickerView.ItemsSource = this.ItemsSource;
        }

        private void UpdateSelectedItem()
        {
            // This is a one-way push into the picker; a choice made in the picker is not written
            // back to SelectedItem here.
            PickerView.SelectedItem = this.SelectedItem;
        }
    }
}

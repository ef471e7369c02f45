/*
 * Wraps the PageSlideView element from its XAML and exposes bindable page and page-title sources
 * plus a selected page index. The template selector is kept in a field and copied onto
 * PageSlideView in the constructor and on every set. The selected index starts at 0 and raises a
 * property change on each assignment, so bindings can follow it.
 */
using System.Collections;
using System.Collections.Generic;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideDrawerWithSeqmentedControl : ContentView
    {
        private int selectedArtikelInfoView;
        private SlideDataTemplateSelector itemTemplateSelector;

        public SlideDrawerWithSeqmentedControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent because PageSlideView only exists after that
            // call. The selector field is still null here, so a real selector arrives later
            // through the setter.
            this.PageSlideView.ItemTemplateSelector = this.ItemTemplateSelector;
            // Assigns through the setter so that a change notification fires for the starting page
            // 0.
            this.SelectedItemsPage = 0;
        }

        /// <summary>
        /// Both properties are registered with no default value and no change callback, so they
        /// start null and setting them runs no code in this class.
        /// </summary>
        public static readonly BindableProperty ItemsPageSourceProperty = BindableProperty.Create("ItemsPageSource", typeof(IEnumerable), typeof(SlideDrawerWithSeqmentedControl));
        public static readonly BindableProperty ItemsPageTitleSourceProperty = BindableProperty.Create("ItemsPageTitleSource", typeof(IEnumerable), typeof(SlideDrawerWithSeqmentedControl));
        public IEnumerable ItemsPageSource
        {
            get
            {
                return (IEnumerable)GetValue(SlideDrawerWithSeqmentedControl.ItemsPageSourceProperty);
            }
            set
            {
                SetValue(SlideDrawerWithSeqmentedControl.ItemsPageSourceProperty, value);
            }
        }

        public IEnumerable ItemsPageTitleSource
        {
            get
            {
                return (IEnumerable)GetValue(SlideDrawerWithSeqmentedControl.ItemsPageTitleSourceProperty);
            }
            set
            {
                SetValue(SlideDrawerWithSeqmentedControl.ItemsPageTitleSourceProperty, value);
            }
        }

        public SlideDataTemplateSelector ItemTemplateSelector
        {
            get => itemTemplateSelector;
            set
            {
                itemTemplateSelector = value;
                this.PageSlideView.ItemTemplateSelector = this.ItemTemplateSelector;
            }
        }

        public int SelectedItemsPage
        {
            get => selectedArtikelInfoView;
            set
            {
                this.selectedArtikelInfoView = value;
                // Raised on every set, even when the new value equals the old one.
                OnPropertyChanged("SelectedItemsPage");
            }
        }
    }
}

/*
 * Wraps an inner list named ListView and asks the bound view model for more rows when the last row
 * scrolls into view. When a non-null binding context arrives, it subscribes to row-appearing
 * events and copies the template properties and swipe-helper flag onto the inner controls. Later
 * template changes are reapplied through OnPropertyChanged. Setting a group header template also
 * turns grouping on.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceRequestListView : ContentView
    {
        /// <summary>
        /// The view model is a separate bindable property, not the BindingContext; only its
        /// AppendCommand is used here.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(ServiceRequestListViewModel), typeof(ServiceRequestListView));

        public ServiceRequestListViewModel ViewModel
        {
            get => (ServiceRequestListViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ServiceRequestListView));

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public static readonly BindableProperty GroupHeaderTemplateProperty =
            BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(ServiceRequestListView));

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        /// <summary>
        /// This is a plain, non-bindable property that is read only when the binding context
        /// changes, so changing it afterwards has no effect until the next change.
        /// </summary>
        public bool IsSwipeHelperVisible { get; set; }

        public ServiceRequestListView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                UpdateListView();
                UpdateItemTemplate();
                UpdateGroupHeaderTemplate();
                UpdateSwipeHelperVisibility();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ItemTemplateProperty.PropertyName)
            {
                UpdateItemTemplate();
            }
            else if (propertyName == GroupHeaderTemplateProperty.PropertyName)
            {
                UpdateGroupHeaderTemplate();
            }
        }

        private void UpdateListView()
        {
            if (ListView != null)
            {
                // Detaching before attaching leaves exactly one subscription however often the
                // binding context changes, so each appearing row triggers at most one append
                // check.
                ListView.ItemAppearing -= ListView_ItemAppearing;
                ListView.ItemAppearing += ListView_ItemAppearing;
            }
        }

        private void ListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // The cast needs an ItemsSource that implements IList.
            var itemsSource = (IList)ListView.ItemsSource;

            // With grouping the rows sit in the groups, so the last row is looked up in the last
            // group, which is only enumerable (an IList<T>, not an IList).
            if (ListView.IsGroupingEnabled && itemsSource.Count > 0)
            {
                itemsSource = ((IEnumerable)itemsSource[itemsSource.Count - 1]).Cast<object>().ToList();
            }

            // With five rows, the row at index 4 equals Count - 1 and triggers Append. With
            // grouping, only a row that is last in the last group counts.
            if (itemsSource.Count > 0 && itemsSource.IndexOf(e.Item) == itemsSource.Count - 1)
            {
                Append();
            }
        }

        private void Append()
        {
            // The command runs only if it is a RelayCommand whose CanExecute allows it; a null
            // view model or any other command type does nothing.
            if (ViewModel?.AppendCommand is RelayCommand command && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void UpdateItemTemplate()
        {
            ListView.ItemTemplate = ItemTemplate;
        }

        private void UpdateGroupHeaderTemplate()
        {
            ListView.GroupHeaderTemplate = GroupHeaderTemplate;
            // A null header template turns grouping off, which also changes how
            // ListView_ItemAppearing finds the last row.
            ListView.IsGroupingEnabled = ListView.GroupHeaderTemplate != null;
        }

        private void UpdateSwipeHelperVisibility()
        {
            // The helper shows only on UWP and only when IsSwipeHelperVisible is set.
            SwipeHelper.IsVisible = Device.RuntimePlatform == Device.UWP && IsSwipeHelperVisible;
        }
    }
}

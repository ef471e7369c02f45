/*
 * Supplies the shared list view model over a service request. The non-generic base wires the
 * refresh and append commands, subscribes to the request's refresh event and property changes, and
 * exposes loading, refreshing and appending flags. The generic base keeps item view models in
 * Items plus a filtered copy in FilteredItems. Subclasses deliver items through SetItems, which on
 * the main thread replaces or appends both collections, moves item property listeners and
 * re-raises the loading flags. Selection, appending and item listening are hooks for subclasses,
 * and the constructor's subscriptions are removed in Dispose(true).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public abstract class ServiceRequestListViewModel : BaseViewModel
    {
        private readonly IServiceRequest serviceRequest;

        protected ServiceRequestListViewModel(IBaseViewModelParams parameters, IServiceRequest serviceRequest) : base(parameters)
        {
            this.serviceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
            this.serviceRequest.OnIsRefreshingChanged += ServiceRequest_OnIsRefreshingChanged;
            this.serviceRequest.PropertyChanged += OnServiceRequestPropertyChanged;
            
            // CanExecute is delegated to the two methods below, so the commands only update when
            // OnCanExecuteChanged is called on them.
            this.RefreshCommand = CreateCommand(this.Refresh, this.IsRefreshCommandEnabled);
            this.AppendCommand = CreateCommand(this.Append, this.IsAppendCommandEnabled);
        }
        
        private string title;
        public string Title
        {
            get => this.title;
            set => this.Set(ref this.title, value);
        }
        
        public bool IsLoading => this.IsLoadingInternal();
        public bool IsRefreshing => this.IsRefreshingInternal();
        public bool IsAppending => this.IsAppendingInternal();

        public RelayCommand RefreshCommand { get; }
        public RelayCommand AppendCommand { get; }

        public IServiceRequest ServiceRequest => serviceRequest;

        public void Refresh()
        {
            this.serviceRequest.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.serviceRequest.OnIsRefreshingChanged -= ServiceRequest_OnIsRefreshingChanged;
                this.serviceRequest.PropertyChanged -= OnServiceRequestPropertyChanged;
            }

            base.Dispose(disposing);
        }

        public abstract IList GetItems();
        
        /// <summary>
        /// IsRefreshing is narrowed by the generic subclass to lists that already have items, so
        /// during the first load of an empty list this stays true.
        /// </summary>
        protected bool IsRefreshCommandEnabled()
        {
            return !this.IsRefreshing;
        }
        
        protected abstract bool IsAppendCommandEnabled();
        protected abstract void Append();

        protected virtual bool IsLoadingInternal()
        {
            return this.serviceRequest.IsRefreshing;
        }

        protected virtual bool IsRefreshingInternal()
        {
            return this.serviceRequest.IsRefreshing;
        }

        protected abstract bool IsAppendingInternal();

        /// <summary>
        /// The IsRefreshing property change and the OnIsRefreshingChanged event raise the same two
        /// notifications; only the event path also refreshes RefreshCommand.
        /// </summary>
        protected virtual void OnServiceRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(serviceRequest.IsRefreshing)))
            {
                MainThreadDispatcher.Invoke(() =>
                {
                    OnPropertyChanged(nameof(this.IsLoading));
                    OnPropertyChanged(nameof(this.IsRefreshing));
                });
            }
        }
        
        /// <summary>
        /// The bool argument is ignored; all three values are re-read from their getters.
        /// </summary>
        private void ServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            MainThreadDispatcher.Invoke(() =>
            {
                OnPropertyChanged(nameof(IsLoading));
                OnPropertyChanged(nameof(IsRefreshing));
                this.RefreshCommand.OnCanExecuteChanged();
            });
        }
    }
    
    public abstract class ServiceRequestListViewModel<TItemViewModelType> : ServiceRequestListViewModel where TItemViewModelType : BaseViewModel
    {
        protected ServiceRequestListViewModel(IBaseViewModelParams parameters, IServiceRequest serviceRequest) : base(parameters, serviceRequest)
        {
            this.Items = new ObservableRangeCollection<TItemViewModelType>();
            this.FilteredItems = new ObservableRangeCollection<TItemViewModelType>();
        }
        
        private Func<TItemViewModelType, bool> itemFilter;

        /// <summary>
        /// Raised from the SelectedItem setter with the view model re-read through
        /// GetSelectedViewModel, which can differ from the assigned one, such as null when it is
        /// not found.
        /// </summary>
        public event Action<TItemViewModelType> OnSelectedItemChanged;

        public ObservableRangeCollection<TItemViewModelType> Items { get; }

        public ObservableRangeCollection<TItemViewModelType> FilteredItems { get; }

        public Func<TItemViewModelType, bool> ItemFilter
        {
            get => itemFilter;
            set
            {
                // ItemFilterChanged runs only when Set reports a change, so assigning the same
                // delegate does not re-filter or clear the selection.
                if (this.Set(ref itemFilter, value))
                {
                    this.ItemFilterChanged();
                }
            }
        }

        public TItemViewModelType SelectedItem
        {
            get => this.GetSelectedViewModel();
            set
            {
                this.SetSelectedViewModel(value);
                this.OnSelectedItemChanged?.Invoke(this.GetSelectedViewModel());
            }
        }

        public override IList GetItems()
        {
            return this.Items;
        }

        protected virtual bool IsListenToItemPropertyChangesEnabled()
        {
            return false;
        }

        protected virtual void ItemPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        protected virtual TItemViewModelType GetSelectedViewModel()
        {
            return null;
        }

        protected virtual void SetSelectedViewModel(TItemViewModelType value)
        {
        }
                         
        /// <summary>
        /// Splits the request's refreshing state by list contents: with 0 items a refresh shows as
        /// IsLoading, with 5 items as IsRefreshing, never both.
        /// </summary>
        protected override bool IsLoadingInternal()
        {
            return base.IsLoadingInternal() && this.Items.Count == 0;
        }
        
        protected override bool IsRefreshingInternal()
        {
            return base.IsRefreshingInternal() && this.Items.Count > 0;
        }
        
        /// <summary>
        /// With append false the old items lose their listeners and both collections are replaced;
        /// with append true the new batch is added to the end and existing items keep their
        /// listeners.
        /// </summary>
        protected virtual void SetItems(List<TItemViewModelType> newItems, bool append = false)
        {
            MainThreadDispatcher.Invoke(() =>
            {
                // Old items are unhooked first on replace; on append they keep their listeners and
                // only the new items are hooked below.
                if (!append)
                {
                    this.RemovePropertyChangeListener(this.Items);
                }

                if (append)
                {
                    this.Items.AddRange(newItems, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                    // Only the new batch is filtered, so FilteredItems becomes the filtered old
                    // items followed by the filtered new ones.
                    this.FilteredItems.AddRange(this.FilterItems(newItems), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                }
                else
                {
                    this.Items.ReplaceRange(newItems, true);
                    this.FilteredItems.ReplaceRange(this.FilterItems(newItems), true);
                }
                
                // OnItemsChanged runs after both collections are updated but before listeners are
                // attached to the new items.
                this.OnItemsChanged();
                this.AddPropertyChangeListener(newItems);
                
                // Both flags depend on Items.Count, so they are re-raised whenever the items
                // change.
                OnPropertyChanged(nameof(this.IsLoading));
                OnPropertyChanged(nameof(this.IsRefreshing));
            });
        }
        
        protected virtual void OnItemsChanged()
        {
        }

        /// <summary>
        /// Re-filters from the full Items collection and then clears the selection through the
        /// setter, so OnSelectedItemChanged fires as well.
        /// </summary>
        private void ItemFilterChanged()
        {
            MainThreadDispatcher.Invoke(() =>
            {
                this.FilteredItems.ReplaceRange(this.FilterItems(this.Items), true);
                this.SelectedItem = null;
            });
        }

        /// <summary>
        /// With no filter the input is returned as is; otherwise Where is lazy and is evaluated by
        /// the AddRange or ReplaceRange that consumes it.
        /// </summary>
        private IEnumerable<TItemViewModelType> FilterItems(IEnumerable<TItemViewModelType> items)
        {
            if (items == null || this.ItemFilter == null)
            {
                return items;
            }

            return items.Where(i => this.ItemFilter(i));
        }
        
        /// <summary>
        /// Does nothing unless IsListenToItemPropertyChangesEnabled returns true; the hook should
        /// give the same answer for the list's lifetime, since removal checks it again.
        /// </summary>
        private void AddPropertyChangeListener(IEnumerable<TItemViewModelType> items)
        {
            if (!this.IsListenToItemPropertyChangesEnabled())
            {
                return;
            }
            
            if (items == null)
            {
                return;
            }

            foreach (var viewModel in items)
            {
                viewModel.PropertyChanged += this.ItemPropertyChanged;
            }
        }

        private void RemovePropertyChangeListener(IEnumerable<TItemViewModelType> items)
        {
            if (!this.IsListenToItemPropertyChangesEnabled())
            {
                return;
            }
            
            if (items == null)
            {
                return;
            }

            foreach (var viewModel in items)
            {
                viewModel.PropertyChanged -= this.ItemPropertyChanged;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// View model for a list group header.
    /// </summary>
    /// <typeparam name="TItemViewModelType">
    /// Type of the item view model.
    /// </typeparam>
    public abstract class ListGroupHeaderViewModel<TItemViewModelType> : BaseViewModel, IList<TItemViewModelType>, INotifyCollectionChanged
        where TItemViewModelType : BaseViewModel
    {
        /// <summary>
        /// Holds only the items that are currently visible. While the group is collapsed it stays
        /// empty, and the complete list is kept in expandedItems.
        /// </summary>
        private readonly ObservableRangeCollection<TItemViewModelType> items;
        /// <summary>
        /// The complete item list last passed to SetItems. It stays null until SetItems is called,
        /// and is then the source that refills items on expand.
        /// </summary>
        private IList<TItemViewModelType> expandedItems;
        private bool collapsed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListGroupHeaderViewModel{TItemViewModelType}"/> class.
        /// </summary>
        /// <param name="parameters">
        /// The initialization parameters.
        /// </param>
        protected ListGroupHeaderViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
            // This handler forwards every change of the visible list as this object's own
            // CollectionChanged, so a list control can bind to the header as a group.
            items = new ObservableRangeCollection<TItemViewModelType>();
            items.CollectionChanged += Items_CollectionChanged;

            ToggleCommand = CreateCommand(ExecuteToggleCommand, "ToggleCommand");
        }

        /// <summary>
        /// Fires when the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Gets the items of this view model.
        /// </summary>
        public ObservableCollection<TItemViewModelType> Items => items;

        /// <summary>
        /// Gets the toggle command.
        /// </summary>
        public RelayCommand ToggleCommand { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this item group is collapsed.
        /// </summary>
        public bool Collapsed
        {
            get
            {
                return collapsed;
            }
            
            set
            {
                // Set returns false when the value is unchanged, so assigning the current state
                // does not clear or rebuild the visible list.
                if (!Set(ref collapsed, value))
                {
                    return;
                }

                // Collapsing only empties the visible list. The full list stays in expandedItems,
                // so expanding again restores the same items.
                UpdateItemsAccordingToCollapsedState();
            }
        }

        /// <summary>
        /// Gets the count of items of this view model.
        /// </summary>
        public int Count => Items.Count;

        /// <summary>
        /// Gets a value indicating whether this view model is read only.
        /// </summary>
        public bool IsReadOnly => ((ICollection<TItemViewModelType>)Items).IsReadOnly;

        /// <summary>
        /// Gets or sets the item at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// The item at the specified index.
        /// </returns>
        public TItemViewModelType this[int index]
        {
            get => Items[index];
            set => Items[index] = value;
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>
        /// The enumerator.
        /// </returns>
        public IEnumerator<TItemViewModelType> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>
        /// The enumerator.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)Items).GetEnumerator();
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to add.
        /// </param>
        public void Add(TItemViewModelType item)
        {
            Items.Add(item);
        }

        /// <summary>
        /// Clears the list of items.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Determines whether the collection has the specified item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// A value indicating whether the item is in the collection.
        /// </returns>
        public bool Contains(TItemViewModelType item)
        {
            return Items.Contains(item);
        }

        /// <summary>
        /// Copies the items to the specified array, starting at the specified index.
        /// </summary>
        /// <param name="array">
        /// The array.
        /// </param>
        /// <param name="arrayIndex">
        /// The array index.
        /// </param>
        public void CopyTo(TItemViewModelType[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to remove.
        /// </param>
        /// <returns>
        /// A value indicating whether a successful removal has been made.
        /// </returns>
        public bool Remove(TItemViewModelType item)
        {
            return Items.Remove(item);
        }

        /// <summary>
        /// Gets the index of the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to get the index of.
        /// </param>
        /// <returns>
        /// The index.
        /// </returns>
        public int IndexOf(TItemViewModelType item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <param name="item">
        /// The item to insert.
        /// </param>
        public void Insert(int index, TItemViewModelType item)
        {
            Items.Insert(index, item);
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }
        
        /// <inheritdoc cref="BaseViewModel.Dispose(bool)" />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handler stops the collection from keeping this instance alive, and
                // stops events being forwarded after disposal.
                items.CollectionChanged -= Items_CollectionChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the collection of items.
        /// </summary>
        /// <param name="newItems">
        /// The collection of items.
        /// </param>
        protected void SetItems(IList<TItemViewModelType> newItems)
        {
            // The new list is kept as the source for expanding. If the group is collapsed, the
            // visible list is cleared and these items stay hidden until the group is expanded.
            expandedItems = newItems;
            UpdateItemsAccordingToCollapsedState();
        }

        private void UpdateItemsAccordingToCollapsedState()
        {
            // Changes to a bound collection must run on the UI thread, so both clearing and
            // refilling go through the dispatcher.
            MainThreadDispatcher.Invoke(() =>
            {
                if (Collapsed)
                {
                    items.Clear();
                }
                else
                {
                    // ReplaceRange swaps in the whole list in one step instead of adding items one
                    // at a time.
                    items.ReplaceRange(expandedItems, true);
                }
            });
        }
        
        private void ExecuteToggleCommand()
        {
            // The toggle reads the current state and writes it back on the UI thread, so the read
            // and the write happen on the same thread.
            MainThreadDispatcher.Invoke(() => Collapsed = !Collapsed);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Subscribers are notified on the UI thread, whichever thread changed the collection.
            MainThreadDispatcher.Invoke(() => CollectionChanged?.Invoke(this, e));
        }
    }
}

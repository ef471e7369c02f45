using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// Observable collection that adds, removes or replaces many items with one change notification
    /// instead of one per item.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Adds the items and reports them in one Add notification.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            CheckReentrancy();
            var added = collection.ToList();
            if (added.Count == 0)
            {
                return;
            }

            int startIndex = Count;
            foreach (var item in added)
            {
                Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
        }

        /// <summary>
        /// Removes the items and reports each removed item.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Remove)
        {
            CheckReentrancy();
            foreach (var item in collection.ToList())
            {
                Remove(item);
            }
        }

        /// <summary>
        /// Replaces the whole content with one Reset notification.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection)
        {
            ReplaceRange(collection, true);
        }

        /// <summary>
        /// Replaces the whole content and reports the change as one Reset.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection, bool reset)
        {
            CheckReentrancy();
            var newItems = collection.ToList();
            Items.Clear();
            foreach (var item in newItems)
            {
                Items.Add(item);
            }

            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

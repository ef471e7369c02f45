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
        /// Adds the items; Add reports them in one Add notification, Reset in one Reset.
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

            if (notificationMode == NotifyCollectionChangedAction.Reset)
            {
                RaiseReset();
                return;
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
        }

        /// <summary>
        /// Removes the items; Remove reports each removed item, Reset sends one Reset.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset)
        {
            CheckReentrancy();
            var toRemove = collection.ToList();

            if (notificationMode == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in toRemove)
                {
                    Remove(item);
                }

                return;
            }

            bool changed = false;
            foreach (var item in toRemove)
            {
                changed |= Items.Remove(item);
            }

            if (changed)
            {
                RaiseReset();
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
        /// Replaces the whole content. With reset the change is reported as one Reset; without it
        /// the clearing is reported first and the new items follow in one Add notification.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection, bool reset)
        {
            CheckReentrancy();
            var newItems = collection.ToList();

            if (!reset)
            {
                Clear();
                AddRange(newItems, NotifyCollectionChangedAction.Add);
                return;
            }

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

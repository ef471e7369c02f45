/*
 * Holds the list rows for box slots, where the user can mark boxes. Item property listening is
 * turned on, so every IsMarked change is counted again in MarkedItemsChanged, and so is every
 * replacement of Items. When exactly two rows are marked, AreTwoBoxesMarked becomes true and
 * ItemFilter keeps only the marked rows. Any other count clears the filter. Callers read the
 * marked pair through GetMarkedBoxes and clear it with UnmarkAllBoxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxPlatzAllInfoListViewModel : ServiceListRequestListViewModel<BoxPlatzAllInfo, BoxPlatzAllInfoViewModel>
    {
        private bool areTwoBoxesMarked;
        public BoxPlatzAllInfoListViewModel(IBaseViewModelParams parameters, IServiceListRequest<BoxPlatzAllInfo> serviceListRequest) : base(parameters, serviceListRequest)
        {
        }

        public bool AreTwoBoxesMarked
        {
            get => areTwoBoxesMarked;
            set => Set(ref areTwoBoxesMarked, value);
        }

        /// <summary>
        /// Returns without doing anything while Items is null, for example before the first load.
        /// </summary>
        public void UnmarkAllBoxes()
        {
            if (Items is null)
            {
                return;
            }

            foreach (var item in Items)
            {
                item.IsMarked = false;
            }
        }

        public List<BoxPlatzAllInfo> GetMarkedBoxes()
        {
            // The result keeps the order of Items, not the order in which rows were marked, so
            // index 0 and index 1 decide which box callers treat as first and second.
            return Items.Where(i => i.IsMarked).Select(i => i.BoxPlatz).ToList();
        }

        protected override bool IsListenToItemPropertyChangesEnabled()
        {
            return true;
        }

        protected override void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsMarked changes lead to a new count; changes to any other row property are
            // ignored.
            if (e.PropertyName.Equals(nameof(BoxPlatzAllInfoViewModel.IsMarked)))
            {
                MarkedItemsChanged();
            }
        }

        protected override void OnItemsChanged()
        {
            // Counts again after new items arrive, so the flag and the filter match the fresh
            // list.
            base.OnItemsChanged();
            
            MarkedItemsChanged();
        }

        private void MarkedItemsChanged()
        {
            var markedBoxes = Items.Count(i => i.IsMarked);
            // Example: with two rows marked, unmarking one gives a count of 1, so the flag turns
            // false and the filter is cleared, and every row shows again.
            AreTwoBoxesMarked = markedBoxes == 2;

            if (AreTwoBoxesMarked)
            {
                ItemFilter = i => i.IsMarked;
            }
            else
            {
                ItemFilter = null;
            }
        }
    }
}

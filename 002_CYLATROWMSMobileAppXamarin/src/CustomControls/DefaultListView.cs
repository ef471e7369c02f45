/*
 * A list view that recycles cell elements and plays a control sound through the bound view model
 * each time a non-null item becomes selected.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Xamarin.Converters;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultListView : ListView
    {
        /// <summary>
        /// RecycleElement reuses cell instances while scrolling, so cells must refresh their
        /// content when their binding context changes.
        /// </summary>
        public DefaultListView() : base(ListViewCachingStrategy.RecycleElement)
        {
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Clearing the selection to null stays silent, and no sound plays unless the binding
            // context is a BaseViewModel.
            if (propertyName != null && propertyName.Equals(nameof(SelectedItem)) && SelectedItem != null)
            {
                var bindingContext = BindingContext as BaseViewModel;
                bindingContext?.SoundPlayService.PlaySound(SoundPlaySound.Control);
            }
        }
    }
}

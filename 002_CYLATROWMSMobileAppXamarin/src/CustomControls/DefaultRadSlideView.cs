/*
 * Extends the Telerik slide view so that each slide change is reported to the bound view model's
 * analytics tracker. Page indicators are shown only when the items source holds more than one
 * item.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Linq;
using Telerik.XamarinForms.Primitives;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class DefaultRadSlideView : RadSlideView, IDisposable
    {
        public DefaultRadSlideView()
        {
            SlidedToIndex += OnSlidedToIndex;
            BindingContextChanged += OnBindingContextChanged;
        }

        public void Dispose()
        {
            SlidedToIndex -= OnSlidedToIndex;
        }

        private void OnSlidedToIndex(object sender, Telerik.XamarinForms.Primitives.SlideView.SlideViewSlidedToIndexEventArgs e)
        {
            if (BindingContext is BaseViewModel vm)
            {
                // Nothing is tracked unless the binding context is a BaseViewModel. The event name
                // is built from AutomationId.
                vm.AnalyticsTracker.TrackEvent($"{AutomationId}.SlidedToIndex", "Index", e.Index.ToString());
            }
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            if (ItemsSource != null)
            {
                // Enumerates the whole source to count it: one item hides the indicators, two or
                // more show them. The count is rechecked only when the binding context changes.
                ShowIndicators = ItemsSource.Cast<object>().Count() > 1;
            }
        }
    }
}

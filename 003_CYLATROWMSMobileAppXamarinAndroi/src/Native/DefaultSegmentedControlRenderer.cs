/*
 * Telerik segmented-control renderer for DefaultSegmentedControl that copies the element's
 * FontSize onto the native control's ButtonTextSize. It does this once when an element is attached
 * and again whenever FontSize changes. The base renderer runs first in both paths, so this value
 * is applied on top of whatever the base set.
 */
using System.ComponentModel;
using Android.Content;
using CYLATRO.WMS.MobileApp.Xamarin.Android.Native;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.InputRenderer.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DefaultSegmentedControl), typeof(DefaultSegmentedControlRenderer))]

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultSegmentedControlRenderer : SegmentedControlRenderer
    {
        public DefaultSegmentedControlRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<RadSegmentedControl> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is DefaultSegmentedControl segmentedControl)
            {
                UpdateFontSize(segmentedControl);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only a FontSize change on a DefaultSegmentedControl reapplies the size.
            if (sender is DefaultSegmentedControl segmentedControl && e.PropertyName.Equals("FontSize"))
            {
                UpdateFontSize(segmentedControl);
            }
        }

        private void UpdateFontSize(DefaultSegmentedControl segmentedControl)
        {
            if (Control == null)
            {
                return;
            }

            // FontSize is a double and is narrowed to float here, with no unit conversion.
            Control.ButtonTextSize = (float)segmentedControl.FontSize;
        }
    }
}

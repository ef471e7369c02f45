// Stand-in for Telerik's Android renderer of RadSegmentedControl (Telerik.XamarinForms.InputRenderer.Android): the
// renderer base 003's DefaultSegmentedControlRenderer derives from, over a native control with a button text size.
using Android.Content;
using Telerik.XamarinForms.Input;
using Xamarin.Forms.Platform.Android;

namespace Telerik.XamarinForms.InputRenderer.Android
{
    public class SegmentedControlRenderer : ViewRenderer<RadSegmentedControl, NativeSegmentedControl>
    {
        public SegmentedControlRenderer(Context context) : base(context)
        {
        }

        protected override NativeSegmentedControl CreateNativeControl()
        {
            return new NativeSegmentedControl(this.Context);
        }
    }

    public class NativeSegmentedControl : global::Android.Views.ViewGroup
    {
        public NativeSegmentedControl(Context context) : base(context)
        {
        }

        public float ButtonTextSize { get; set; }
    }
}

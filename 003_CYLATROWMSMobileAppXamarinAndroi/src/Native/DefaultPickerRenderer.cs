/*
 * Android picker renderer for DefaultPicker that colours the native field's background with the
 * element's TextColor. It does this when an element is attached and again whenever TextColor
 * changes. API 21 and later set BackgroundTintList, and older versions apply a SrcAtop colour
 * filter to the background drawable instead.
 */
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using CYLATRO.WMS.MobileApp.Xamarin.Android.Native;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using APicker = Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer;

[assembly: ExportRenderer(typeof(DefaultPicker), typeof(DefaultPickerRenderer))]

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultPickerRenderer : APicker
    {
        private readonly Context context;

        public DefaultPickerRenderer(Context context) : base(context)
        {
            this.context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is DefaultPicker defaultPicker)
            {
                UpdateBackground(defaultPicker);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // The base class handles every property first; only a TextColor change on a
            // DefaultPicker retints.
            if (sender is DefaultPicker defaultPicker && e.PropertyName.Equals("TextColor"))
            {
                UpdateBackground(defaultPicker);
            }
        }

        private void UpdateBackground(DefaultPicker defaultPicker)
        {
            // There is nothing to tint before the native control exists.
            if (Control == null)
            {
                return;
            }

            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Control.BackgroundTintList = ColorStateList.ValueOf(defaultPicker.TextColor.ToAndroid());
            }
            else
            {
                Control.Background.SetColorFilter(defaultPicker.TextColor.ToAndroid(), PorterDuff.Mode.SrcAtop);
            }
        }
    }
}

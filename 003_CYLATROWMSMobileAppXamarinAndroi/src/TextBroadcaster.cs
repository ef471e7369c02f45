using System;
using Android.Content;
using Android.Widget;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Shows a broadcast text as a toast; errors stay on screen longer.
    /// </summary>
    public class TextBroadcaster : ITextBroadcaster
    {
        private readonly Context context;

        public TextBroadcaster(Context context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public void BroadcastText(TextBroadcastType type, string text)
        {
            var length = type == TextBroadcastType.Error ? ToastLength.Long : ToastLength.Short;
            Toast.MakeText(context, text, length).Show();
        }
    }
}

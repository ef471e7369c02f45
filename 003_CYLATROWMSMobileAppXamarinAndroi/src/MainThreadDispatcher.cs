/*
 * Runs an action on the Android main thread. If the caller is already on the main looper, the
 * action runs inline; otherwise it is posted and runs later.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class MainThreadDispatcher : IMainThreadDispatcher
    {
        public void Invoke(Action action)
        {
            if (action == null)
            {
                return;
            }

            var currentLooper = global::Android.OS.Looper.MyLooper();
            var mainLooper = global::Android.OS.Looper.MainLooper;

            if (currentLooper == mainLooper)
            {
                action();
            }
            else
            {
                // Posting returns at once, so the caller must not rely on the action having
                // finished.
                Device.BeginInvokeOnMainThread(action);
            }
        }
    }
}

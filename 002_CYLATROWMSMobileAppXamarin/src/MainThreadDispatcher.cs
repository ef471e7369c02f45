/*
 * Implements the view model layer's dispatcher by queueing each action onto the Xamarin.Forms main
 * thread without waiting for it to run.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public class MainThreadDispatcher : IMainThreadDispatcher
    {
        public void Invoke (Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }
    }
}

/*
 * Shows and hides a modal AndHUD progress overlay on the application's current main activity. It
 * does nothing when that activity is missing, destroyed or finishing, and it swallows any
 * exception the HUD raises.
 */
using System;
using AndroidHUD;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using Core;

    public class ProgressPresenter : IProgressPresenter
    {
        public void Show(string text = null, string cancel = null, Action cancelAction = null)
        {
            MainActivity activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            try
            {
                // A progress value of -1 gives an indeterminate spinner over a black mask, and
                // cancelAction is handed to the HUD.
                AndHUD.Shared.Show(activity, text, -1, MaskType.Black, null, null, true, cancelAction);
            }
            catch (Exception)
            {
            }
        }

        public void Dismiss()
        {
            MainActivity activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            try
            {
                AndHUD.Shared.Dismiss(activity);
            }
            catch (Exception)
            {
            }
        }
    }
}

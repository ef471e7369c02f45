/*
 * Hides or shows the Android soft keyboard for the main activity that MainApplication currently
 * tracks. Both paths stop early when there is no live activity. Otherwise they find a view with
 * focus and ask the input method service to act on that view's window. Hiding goes through the
 * injected main-thread dispatcher, while showing runs on the caller's thread.
 */
using System;
using Android.Content;
using Android.Views.InputMethods;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class KeyboardVisibilityChanger : IKeyboardVisibilityChanger
    {
        private readonly IMainThreadDispatcher mainThreadDispatcher;

        public KeyboardVisibilityChanger(IMainThreadDispatcher mainThreadDispatcher)
        {
            this.mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
        }

        public void HideKeyboard()
        {
            // Passing null makes the hide target the activity's currently focused view.
            HideSoftKeyboard(HideSoftInputFlags.None, null);
        }

        public void HideSoftKeyboard(HideSoftInputFlags hideSoftInputFlags, global::Android.Views.View hideFrom = null)
        {
            global::Android.Views.View focus = hideFrom;
            MainActivity activity = MainApplication.Instance.CurrentMainActivity;
            // The activity is checked before scheduling, so a destroyed or finishing activity
            // never queues any work on the main thread.
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            mainThreadDispatcher.Invoke(() =>
            {
                try
                {
                    // Focus is resolved inside the callback, so it reflects focus at the moment
                    // the main thread runs it. With no explicit view and no focused view, nothing
                    // is hidden.
                    focus = hideFrom ?? activity.CurrentFocus;
                    if (focus == null)
                    {
                        return;
                    }

                    // If the native activity or view is disposed between scheduling and running,
                    // an ObjectDisposedException is raised and swallowed below, so the hide is
                    // simply skipped.
                    var inputMethodManager = (InputMethodManager)activity?.GetSystemService(Context.InputMethodService);
                    inputMethodManager?.HideSoftInputFromWindow(focus.WindowToken, hideSoftInputFlags);
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        public void ShowKeyboard()
        {
            MainActivity activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            var focus = activity.CurrentFocus;
            if (focus == null)
            {
                return;
            }

            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(focus, global::Android.Views.InputMethods.ShowFlags.Forced);
        }
    }
}

// Stand-in for Mono.Android's Android.Runtime and Android.App: the application object and the activity with the
// lifecycle the host drives (Perform* as Android's Instrumentation does) and Android's key dispatch.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Resource ids are fixed here: there is no library whose ids need updating.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string RoundIcon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>
    /// The process's application object: Application.Context returns it from its construction on.
    /// </summary>
    public class Application : ContextWrapper
    {
        private static global::Android.Content.Context current;

        public Application()
        {
            current = this;
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : this()
        {
        }

        public static global::Android.Content.Context Context => current;

        public override global::Android.Content.Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : ContextWrapper
    {
        private Keycode? trackedKey;

        public Application Application => (Application)global::Android.App.Application.Context;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// Nothing is rendered, so no view holds the focus.
        /// </summary>
        public View CurrentFocus => null;

        public void Finish()
        {
            this.IsFinishing = true;
        }

        public void PerformCreate(Bundle savedInstanceState)
        {
            this.OnCreate(savedInstanceState);
        }

        public void PerformStart()
        {
            this.OnStart();
        }

        public void PerformResume()
        {
            this.OnResume();
        }

        public void PerformPause()
        {
            this.OnPause();
        }

        public void PerformStop()
        {
            this.OnStop();
        }

        public void PerformDestroy()
        {
            this.IsDestroyed = true;
            this.OnDestroy();
        }

        /// <summary>
        /// As KeyEvent.dispatch does: every down goes to OnKeyDown, a long press to OnKeyLongPress
        /// while the key is tracked, an up to OnKeyUp.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.Action == KeyEventActions.Up)
            {
                return this.OnKeyUp(e.KeyCode, e);
            }

            bool handled = this.OnKeyDown(e.KeyCode, e);
            if (e.IsLongPress && this.trackedKey == e.KeyCode && this.OnKeyLongPress(e.KeyCode, e))
            {
                this.trackedKey = null;
                handled = true;
            }

            return handled;
        }

        /// <summary>
        /// Back is tracked on its first down and acts on its up.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                if (e.RepeatCount == 0)
                {
                    this.trackedKey = keyCode;
                }

                return true;
            }

            return false;
        }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && this.trackedKey == Keycode.Back)
            {
                this.trackedKey = null;
                this.OnBackPressed();
                return true;
            }

            return false;
        }

        public virtual bool OnKeyLongPress(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public virtual void OnBackPressed()
        {
            this.Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnTrimMemory(TrimMemory level)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}

/*
 * Hosts the Xamarin.Forms application as the Android launcher activity and routes Android
 * lifecycle, key and memory events into services resolved from the shared service provider.
 * OnCreate publishes the activity to MainApplication, initializes Forms and the image and popup
 * libraries, and registers HTTP and HockeyApp services. OnResume and OnPause form a pair that
 * starts and stops memory logging, Bluetooth and scanner broadcast receivers, and usage tracking.
 * Configuration changes are compared against a stored snapshot and logged.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using FFImageLoading.Forms.Platform;
using HockeyApp.Android;
using HockeyApp.Android.Metrics;
using HockeyApp.Android.Objects;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Logging;
using Rg.Plugins.Popup;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// The listed ConfigurationChanges stop Android from recreating the activity on rotation,
    /// screen size, keyboard and UI mode changes. Android delivers these to OnConfigurationChanged
    /// instead, which feeds the delta logging.
    /// </summary>
    [Activity(
        Label = "CYLATRO-WMS Mobile 1.4",
        Icon = "@mipmap/ic_launcher",
        RoundIcon = "@mipmap/ic_launcher_round",
        Theme = "@style/MainTheme",
        MainLauncher = true,
        ConfigurationChanges = ConfigChanges.Orientation |
                               ConfigChanges.ScreenSize |
                               ConfigChanges.Keyboard |
                               ConfigChanges.KeyboardHidden |
                               ConfigChanges.UiMode)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        private const string HockeyAppId = "HOCKEYAPP_APP_ID";

        /// <summary>
        /// Set when an OnCreateOptionsMenu call is skipped on older platforms. It is cleared in
        /// OnStart, so every start skips exactly one call.
        /// </summary>
        private bool didSkipOnCreateOptionsMenu;

        /// <summary>
        /// Created on the first resume and then reused; later resumes and pauses only enable and
        /// disable it.
        /// </summary>
        private Timer memoryTimer;

        /// <summary>
        /// Snapshot of the last seen configuration, taken on resume and after each change;
        /// Configuration.Diff compares against it.
        /// </summary>
        private Configuration currentConfiguration;

        /// <summary>
        /// Resolved on every access rather than cached in the activity.
        /// </summary>
        private Core.IServiceProvider ServiceProvider => MobileApp.Xamarin.ServiceProvider.Instance;

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Menu)
            {
                // The Menu key is always consumed, even when no presenter is registered.
                this.ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>()?.ToggleMenu();
                return true;
            }
            
            // RepeatCount 0 limits this to the first press, so auto-repeats from a held key fall
            // through to base. When the controller reports the press as handled, returning true
            // consumes it and default back navigation does not run.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                Core.IApplicationController applicationController = this.ServiceProvider.GetInstance<Core.IApplicationController>();
                if (applicationController != null && applicationController.HandleBackButtonPressed())
                {
                    return true;
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        public override bool OnKeyLongPress(Keycode keyCode, KeyEvent e)
        {
            // Long-pressing Back toggles the menu instead of navigating back.
            if (keyCode == Keycode.Back)
            {
                this.ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>()?.ToggleMenu();
                return true;
            }

            return base.OnKeyLongPress(keyCode, e);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            // Example: below API 24, the first call after a start only sets the flag and the next
            // call toggles the menu. From API 24 on, every call toggles it. Returning false keeps
            // the native options menu from appearing.
            if (this.didSkipOnCreateOptionsMenu || (int)Build.VERSION.SdkInt >= 24) // Android 7.0
            {
                this.ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>()?.ToggleMenu();
            }
            else
            {
                this.didSkipOnCreateOptionsMenu = true;
            }
            return false;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            // Each prepare call also toggles the menu and returns false.
            this.ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>()?.ToggleMenu();
            return false;
        }

        public override void OnLowMemory()
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnLowMemory));
            // Memory is logged before and after clearing caches, so the two log lines can be
            // compared.
            this.LogMemoryUsage();
            
            base.OnLowMemory();

            this.ClearCaches();

            this.LogMemoryUsage();
        }

        public override void OnTrimMemory(TrimMemory level)
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(OnTrimMemory)} {level}");
            this.LogMemoryUsage();

            base.OnTrimMemory(level);

            // Caches are cleared at every trim level; the level only appears in the log.
            this.ClearCaches();

            this.LogMemoryUsage();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (newConfig == null)
            {
                return;
            }

            if (this.currentConfiguration != null)
            {
                this.LogConfigurationDelta(this.currentConfiguration, newConfig);
            }
            // A copy is stored so the baseline stays independent of the object passed in.
            this.currentConfiguration = new Configuration(newConfig);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before anything else so KeyboardVisibilityChanger sees a live activity as early
            // as possible; OnDestroy clears it.
            MainApplication.Instance.CurrentMainActivity = this;

            // These layout resources must be assigned before base.OnCreate, which builds the
            // toolbar and tabs from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnCreate));

            // The image and popup libraries are initialized before Forms loads any page.
            CachedImageRenderer.Init(true);
            Popup.Init(this, savedInstanceState);

            this.ServiceProvider.GetInstance<IApplicationInfo>().ScreenDensity = this.Resources.DisplayMetrics.Density;

            // Both handlers are removed in OnDestroy, which keeps one subscription per live
            // activity when it is recreated.
            AppDomain.CurrentDomain.UnhandledException += this.HandleException;
            TaskScheduler.UnobservedTaskException += this.HandleException;

            // Flags must be set before Forms.Init to take effect.
            Forms.SetFlags("FastRenderers_Experimental");
            Forms.Init(this, savedInstanceState);

            this.LoadApplication(new App());
            // The Android HTTP handler factory and exception handler are registered after the
            // Forms app is constructed. Metrics and feedback are then set up once per creation.
            this.ServiceProvider.Register<IHttpClientHandlerFactory, AndroidHttpClientHandlerFactory>();
            this.ServiceProvider.Register<IHttpClientExceptionHandler, AndroidHttpClientExceptionHandler>();
            this.RegisterMetricsManager();
            this.RegisterFeedbackManager();
        }

        protected override void OnStart()
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnStart));
            base.OnStart();
            this.didSkipOnCreateOptionsMenu = false;
        }

        protected override void OnResume()
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnResume));
            base.OnResume();

            // Each resume re-baselines the configuration, restarts minute-by-minute memory
            // logging, and re-registers the receivers and the crash manager. OnPause undoes the
            // receivers, timer and tracking.
            this.InitializeConfiguration();
            this.StartLoggingMemoryUsage();
            this.RegisterBroadcastReceivers();
            this.RegisterCrashManager();
            Tracking.StartUsage(this);
        }

        protected override void OnPause()
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnPause));
            this.UnregisterBroadcastReceivers();
            this.StopLoggingMemoryUsage();
            Tracking.StopUsage(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnStop));
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            // Cleared first so keyboard hide and show calls during teardown return without acting.
            MainApplication.Instance.CurrentMainActivity = null;

            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnDestroy));
            base.OnDestroy();

            AppDomain.CurrentDomain.UnhandledException -= this.HandleException;
            TaskScheduler.UnobservedTaskException -= this.HandleException;

            this.UnregisterFeedbackManager();
        }

        private void RegisterCrashManager()
        {
            // With a tracing context provider, crash reports go through a custom listener that
            // receives it; otherwise the default registration is used.
            var tracingContextProvider = this.ServiceProvider.GetInstance<ITracingContextProvider>();
            if (tracingContextProvider != null)
            {
                var customCrashManagerListener = new CustomCrashManagerListener(this, tracingContextProvider);
                CrashManager.Register(this, HockeyAppId, customCrashManagerListener);
            }
            else
            {
                CrashManager.Register(this, HockeyAppId);
            }
        }

        private void RegisterMetricsManager()
        {
            MetricsManager.Register(this.Application, HockeyAppId);
        }

        private void RegisterFeedbackManager()
        {
            FeedbackManager.Register(this, HockeyAppId, new DefaultFeedbackManagerListener());
            // Feedback cannot be sent without both an email address and a name.
            FeedbackManager.RequireUserEmail = FeedbackUserDataElement.Required;
            FeedbackManager.RequireUserName = FeedbackUserDataElement.Required;
        }

        private void UnregisterFeedbackManager()
        {
            FeedbackManager.Unregister();
        }

        private void RegisterBroadcastReceivers()
        {
            this.RegisterBluetoothStateReceiver();
            this.RegisterBarcodeReceiver();
        }

        private void UnregisterBroadcastReceivers()
        {
            this.UnregisterBluetoothStateReceiver();
            this.UnregisterBarcodeReceiver();
        }

        private void RegisterBluetoothStateReceiver()
        {
            // One receiver instance is registered under two filters, adapter state and bond state.
            // A single UnregisterReceiver call removes it for both.
            var bluetoothStateReceiver = this.ServiceProvider.GetInstance<BluetoothStateReceiver>();
            if (bluetoothStateReceiver == null)
            {
                return;
            }

            // Register for Bluetooth State Changed
            IntentFilter filter = new IntentFilter("android.bluetooth.adapter.action.STATE_CHANGED");
            this.RegisterReceiver(bluetoothStateReceiver, filter);

            // Register for Bluetooth bond state Changed
            IntentFilter bondStateFilter = new IntentFilter("android.bluetooth.device.action.BOND_STATE_CHANGED");
            this.RegisterReceiver(bluetoothStateReceiver, bondStateFilter);
        }

        private void UnregisterBluetoothStateReceiver()
        {
            var bluetoothStateReceiver = this.ServiceProvider.GetInstance<BluetoothStateReceiver>();
            if (bluetoothStateReceiver == null)
            {
                return;
            }

            this.UnregisterReceiver(bluetoothStateReceiver);
        }

        private void RegisterBarcodeReceiver()
        {
            // Each scan receiver is registered only when the provider returns one, each for its
            // own result action.
            var defaultBarcodeScanReceiver = this.ServiceProvider.GetInstance<DefaultBarcodeScanReceiver>();
            if (defaultBarcodeScanReceiver != null)
            {
                this.RegisterReceiver(defaultBarcodeScanReceiver, new IntentFilter("jtlwms.action.SCANNER_RESULT"));
            }
            
            var newlandBarcodeScanReceiver = this.ServiceProvider.GetInstance<NewlandBarcodeScanReceiver>();
            if (newlandBarcodeScanReceiver != null)
            {
                this.RegisterReceiver(newlandBarcodeScanReceiver, new IntentFilter("nlscan.action.SCANNER_RESULT"));
            }

            // Only on devices whose Build.Model is exactly "MT65", a trigger broadcast is sent
            // right after the receivers are registered.
            if (global::Android.OS.Build.Model.Equals("MT65"))
            {
                this.SendBroadcast(new Intent("nlscan.action.SCANNER_TRIG"));
            }
        }

        private void UnregisterBarcodeReceiver()
        {
            var barcodeScanReceiver = this.ServiceProvider.GetInstance<DefaultBarcodeScanReceiver>();
            if (barcodeScanReceiver != null)
            {
                this.UnregisterReceiver(barcodeScanReceiver);
            }

            var newlandBarcodeScanReceiver = this.ServiceProvider.GetInstance<NewlandBarcodeScanReceiver>();
            if (newlandBarcodeScanReceiver != null)
            {
                this.UnregisterReceiver(newlandBarcodeScanReceiver);
            }
        }

        /// <summary>
        /// Shared by both exception events. Only unobserved task arguments carry an Exception to
        /// append; for other arguments only e is formatted.
        /// </summary>
        private void HandleException(object sender, EventArgs e)
        {
            if (e is UnobservedTaskExceptionEventArgs args)
            {
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(MainActivity)}.{nameof(this.HandleException)}: {e} {args.Exception}");
            }
            else
            {
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(MainActivity)}.{nameof(this.HandleException)}: {e}");
            }
        }

        private void ClearCaches()
        {
            // Clears the FFImageLoading memory cache and, when one is registered, the app's image
            // provider cache.
            FFImageLoading.ImageService.Instance.InvalidateMemoryCache();
            Service.IImageProvider imageProvider = this.ServiceProvider.GetInstanceOrNull<Service.IImageProvider>();
            imageProvider?.ClearCache();
        }

        private void StartLoggingMemoryUsage()
        {
            this.LogMemoryUsage();
            if (this.memoryTimer == null)
            {
                // The interval is 60000 ms, so the timer fires once a minute. Elapsed runs on a
                // thread pool thread, not the UI thread.
                this.memoryTimer = new Timer(60000);
                this.memoryTimer.Elapsed += this.MemoryTimerTicker;
            }
            this.memoryTimer.Enabled = true;
        }

        private void MemoryTimerTicker(object sender, ElapsedEventArgs e)
        {
            this.LogMemoryUsage();
        }

        private void StopLoggingMemoryUsage()
        {
            // The field is read once into a local before it is checked and disabled.
            Timer localMemoryTimer = this.memoryTimer;
            if (localMemoryTimer != null)
            {
                localMemoryTimer.Enabled = false;
            }
        }

        private void LogMemoryUsage()
        {
            // Any failure is swallowed, so memory logging never throws out of a lifecycle callback
            // or the timer handler.
            try
            {
                long totalMemory = Java.Lang.Runtime.GetRuntime().TotalMemory();
                long maxMemory = Java.Lang.Runtime.GetRuntime().MaxMemory();
                long freeMemory = Java.Lang.Runtime.GetRuntime().FreeMemory();
                // Example: total 200 MB and free 50 MB give (200 - 50) / 200 = 0.75, which is
                // logged as about 75 % used with the P format.
                double memoryUsage = (double)(totalMemory - freeMemory) / totalMemory;
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Memory: {maxMemory:N} max, {totalMemory:N} total, {freeMemory:N} free ({memoryUsage:P} used)");
            }
            catch
            {
                // ignored
            }
        }

        private void InitializeConfiguration()
        {
            if (this.Resources?.Configuration == null)
            {
                return;
            }

            // The configuration is copied, so later changes are compared against the state at
            // resume.
            this.currentConfiguration = new Configuration(this.Resources.Configuration);
            Configuration configuration = this.currentConfiguration;
            var configurationString = $"Configuration: {configuration.ScreenWidthDp}x{configuration.ScreenHeightDp}|{configuration.Orientation}|{configuration.Keyboard}|{configuration.KeyboardHidden}|{configuration.HardKeyboardHidden}|{configuration.UiMode}";
            this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(configurationString);
        }

        private void LogConfigurationDelta(Configuration configuration, Configuration newConfig)
        {
            // Diff returns a bitmask of changed fields, and each group below logs its own line.
            // Example: rotating from portrait to landscape sets the Orientation and ScreenSize
            // bits and produces one line with width, height and orientation.
            ConfigChanges diff = configuration.Diff(newConfig);
            Configuration newTypedConfig = newConfig;

            if ((diff & ConfigChanges.Orientation) != 0 || 
                (diff & ConfigChanges.ScreenSize) != 0)
            {
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {newTypedConfig.ScreenWidthDp}x{newTypedConfig.ScreenHeightDp}|{newTypedConfig.Orientation}");
            }

            if ((diff & ConfigChanges.Keyboard) != 0 || 
                (diff & ConfigChanges.KeyboardHidden) != 0)
            {
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {newTypedConfig.Keyboard}|{newTypedConfig.KeyboardHidden}|{newTypedConfig.HardKeyboardHidden}");
            }

            if ((diff & ConfigChanges.UiMode) != 0)
            {
                this.ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {newTypedConfig.UiMode}");
            }
        }
    }
}

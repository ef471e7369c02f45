/*
 * Android application entry point. On process start it stores itself in a static Instance and
 * fills the shared service provider with the Android implementations of the core interfaces.
 * Instance returns null until OnCreate has run, so it must not be read earlier. Registrations use
 * a type pair, a factory lambda or a concrete type, and other code resolves these services from
 * that same provider.
 */
using System;

using Android.App;
using Android.Runtime;

using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    [Application(Debuggable = false)]
    public class MainApplication : global::Android.App.Application
    {
        /// <summary>
        /// Set only in OnCreate and read through Instance.
        /// </summary>
        private static MainApplication instanceValue;

        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public static MainApplication Instance
        {
            get
            {
                return instanceValue;
            }
        }

        /// <summary>
        /// Not assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public MainActivity CurrentMainActivity { get; set; }

        private CYLATRO.WMS.MobileApp.Core.IServiceProvider ServiceProvider => CYLATRO.WMS.MobileApp.Xamarin.ServiceProvider.Instance;

        public override void OnCreate()
        {
            // Assigned before base.OnCreate and registration, so Instance is already non-null
            // while they run.
            instanceValue = this;
            base.OnCreate();
            RegisterServices();
        }

        private void RegisterServices()
        {
            var serviceProvider = ServiceProvider;

            serviceProvider.Register(() => ApplicationContext);
            serviceProvider.Register<ITextBroadcaster, TextBroadcaster>();
            serviceProvider.Register<ITextToSpeechBroadcaster, TextToSpeechBroadcaster>();
            serviceProvider.Register<ISoundPlayer, SoundPlayer>();
            serviceProvider.Register<IProgressPresenter, ProgressPresenter>();
            // Storage needs this application instance, so it is built by a lambda rather than
            // registered by type.
            serviceProvider.Register<IStorage>(() => new Storage(this));
            serviceProvider.Register<IAnalyticsTracker, AnalyticsTracker>();
            serviceProvider.Register<IFeedbackInputManager, FeedbackInputManager>();
            serviceProvider.Register<IMainThreadDispatcher, MainThreadDispatcher>();
            // One log manager is created here and captured by both lambdas, so ILogManager always
            // yields this object; the ILogger factory calls GetLog on it each time it is invoked.
            var logManager = new NLogManager();
            serviceProvider.Register<ILogManager>(() => logManager);
            serviceProvider.Register<ILogger>(() => logManager.GetLog(""));
            serviceProvider.Register<ILocalize, Localize>();
            serviceProvider.Register<IBluetoothService, AndroidBluetoothService>();
            serviceProvider.Register<IApplicationInfo, ApplicationInfo>();
            serviceProvider.Register<IKeyboardVisibilityChanger, KeyboardVisibilityChanger>();
            // The receivers are registered under their own concrete types; their constructors take
            // an ILogger and an IApplicationController.
            serviceProvider.Register<DefaultBarcodeScanReceiver>();
            serviceProvider.Register<NewlandBarcodeScanReceiver>();
            serviceProvider.Register<BluetoothStateReceiver>();
        }
    }
}

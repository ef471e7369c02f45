using System;
using Android.Content;
using HockeyApp.Android;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// Attaches the current user and the tracing context to crash reports.
    /// </summary>
    public class CustomCrashManagerListener : CrashManagerListener
    {
        private readonly ITracingContextProvider tracingContextProvider;

        public CustomCrashManagerListener(Context context, ITracingContextProvider tracingContextProvider)
        {
            this.tracingContextProvider = tracingContextProvider ?? throw new ArgumentNullException(nameof(tracingContextProvider));
        }

        public override string UserID => tracingContextProvider.GetUserId();

        public override string Contact => tracingContextProvider.GetUserEmail();

        /// <summary>
        /// Read while the app is crashing, so it must not write to the log.
        /// </summary>
        public override string Description => tracingContextProvider.GetTracingContextWithoutLog();
    }
}

// Stand-ins for the Android libraries 003 starts or calls: HockeyApp's Android SDK (crash reports, feedback, usage
// tracking, metrics), AndHUD (progress overlay), FFImageLoading's platform start and cache, and Rg.Plugins.Popup's
// platform start. Plain stand-ins: nothing is sent, shown or cached; AndHUD keeps the status it shows for the host.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace HockeyApp.Android
{
    public abstract class CrashManagerListener : Java.Lang.Object
    {
        public virtual string Contact => null;

        public virtual string Description => null;

        public virtual string UserID => null;
    }

    public static class CrashManager
    {
        public static void Register(Context context, string appIdentifier)
        {
        }

        public static void Register(Context context, string appIdentifier, CrashManagerListener listener)
        {
        }
    }

    public abstract class FeedbackManagerListener : Java.Lang.Object
    {
        public virtual bool ShouldCreateNewFeedbackThread()
        {
            return false;
        }

        public abstract bool FeedbackAnswered(Objects.FeedbackMessage latestMessage);
    }

    public static class FeedbackManager
    {
        public static Objects.FeedbackUserDataElement RequireUserEmail { get; set; }

        public static Objects.FeedbackUserDataElement RequireUserName { get; set; }

        public static void Register(Context context, string appIdentifier, FeedbackManagerListener listener)
        {
        }

        public static void Unregister()
        {
        }

        public static void SetUserId(string userId)
        {
        }

        public static void SetUserEmail(string userEmail)
        {
        }

        public static void SetUserName(string userName)
        {
        }

        public static void ShowFeedbackActivity(Context context, params global::Android.Net.Uri[] attachments)
        {
        }
    }

    public static class Tracking
    {
        public static void StartUsage(Activity activity)
        {
        }

        public static void StopUsage(Activity activity)
        {
        }
    }
}

namespace HockeyApp.Android.Objects
{
    public sealed class FeedbackUserDataElement : Java.Lang.Object
    {
        public static readonly FeedbackUserDataElement Optional = new FeedbackUserDataElement();
        public static readonly FeedbackUserDataElement Required = new FeedbackUserDataElement();

        private FeedbackUserDataElement()
        {
        }
    }

    public class FeedbackMessage : Java.Lang.Object
    {
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(Application application, string appIdentifier)
        {
        }

        public static void TrackEvent(string eventName)
        {
        }

        public static void TrackEvent(string eventName, IDictionary<string, string> properties)
        {
        }
    }
}

namespace AndroidHUD
{
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3
    }

    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        /// <summary>
        /// The status shown while the overlay is up (for the host to show), else null.
        /// </summary>
        public string ShownStatus { get; private set; }

        /// <summary>
        /// Called when the overlay is cancelled (the back key); without it the overlay cannot be cancelled.
        /// </summary>
        public System.Action ShownCancelCallback { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, System.TimeSpan? timeout = null, System.Action clickCallback = null, bool centered = true, System.Action cancelCallback = null)
        {
            // Only the status and the cancel callback are kept; progress, mask, click callback and
            // timeout are ignored, so unlike AndHUD the overlay never dismisses itself when the
            // timeout runs out, and a null status becomes empty so ShownStatus is non-null while
            // it is up.
            this.ShownStatus = status ?? string.Empty;
            this.ShownCancelCallback = cancelCallback;
        }

        public void Dismiss(Context context = null)
        {
            this.ShownStatus = null;
            this.ShownCancelCallback = null;
        }
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public void InvalidateMemoryCache()
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context, Bundle bundle)
        {
        }
    }
}

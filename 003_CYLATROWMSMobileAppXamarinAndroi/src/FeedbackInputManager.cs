/*
 * Opens the HockeyApp feedback screen, filled in with the current user and a text file holding the
 * tracing context. ShowFeedbackActivity writes that file first; if writing fails, the screen still
 * opens without an attachment. Before setting the user id, email and name from the tracing context
 * provider, it deletes two shared-preference stores by name. Both name and email are marked
 * optional.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Java.IO;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Logging;
using Uri = Android.Net.Uri;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class FeedbackInputManager : IFeedbackInputManager
    {
        private readonly Context context;
        private readonly ILogger logger;
        private readonly ITracingContextProvider tracingContextProvider;

        public FeedbackInputManager(Context context, ILogger logger, ITracingContextProvider tracingContextProvider)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.tracingContextProvider = tracingContextProvider ?? throw new ArgumentNullException(nameof(tracingContextProvider));
        }

        /// <summary>
        /// Order: write the attachment, clear the named preferences, set the user data, then show
        /// the screen.
        /// </summary>
        public async Task ShowFeedbackActivity()
        {
            logger.Log("ShowFeedbackActivity");

            var contextAttachmentUri = (Uri) null;

            try
            {
                contextAttachmentUri = await WriteContextToFile();
            }
            catch (Exception exception)
            {
                // A failure only costs the attachment; the feedback screen still opens.
                logger.Log(exception, "Error writing context to file");
            }
            
            // Each name passes through DeleteSharedPreferences, which deletes or empties that
            // preference file depending on API level.
            DeleteSharedPreferences("net.hockeyapp.android.prefs_name_email");
            DeleteSharedPreferences("net.hockeyapp.android.prefs_key_name_email");

            HockeyApp.Android.FeedbackManager.SetUserId(tracingContextProvider.GetUserId());
            HockeyApp.Android.FeedbackManager.SetUserEmail(tracingContextProvider.GetUserEmail());
            // The email and name are pre-filled, but the user can leave them empty.
            HockeyApp.Android.FeedbackManager.RequireUserEmail = HockeyApp.Android.Objects.FeedbackUserDataElement.Optional;
            HockeyApp.Android.FeedbackManager.SetUserName(tracingContextProvider.GetUserName());
            HockeyApp.Android.FeedbackManager.RequireUserName = HockeyApp.Android.Objects.FeedbackUserDataElement.Optional;

            if (contextAttachmentUri == null)
            {
                HockeyApp.Android.FeedbackManager.ShowFeedbackActivity(context);
            }
            else
            {
                HockeyApp.Android.FeedbackManager.ShowFeedbackActivity(context, contextAttachmentUri);
            }
        }

        private void DeleteSharedPreferences(string name)
        {
            // On API 24 (N) and later, the whole preference file is deleted.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.N)
            {
                context.DeleteSharedPreferences(name);
            }
            else
            {
                // On older systems, all keys are cleared instead, and the empty file stays. Apply
                // writes to disk asynchronously.
                context.GetSharedPreferences(name, FileCreationMode.Private)?.Edit()?.Clear()?.Apply();
            }
        }

        private async Task<Uri> WriteContextToFile()
        {
            // Uses the app-specific external files directory. The same context.txt is overwritten
            // on every call.
            string path = System.IO.Path.Combine(global::Android.App.Application.Context
                .GetExternalFilesDir(null).AbsolutePath, "context.txt");
            
            // This local variable hides the context field, so only the application context is used
            // in this method.
            string context = await tracingContextProvider.GetTracingContext();
            System.IO.File.WriteAllText(path, context);

            var uri = Uri.FromFile(new Java.IO.File(path));
            return uri;
        }
    }
}

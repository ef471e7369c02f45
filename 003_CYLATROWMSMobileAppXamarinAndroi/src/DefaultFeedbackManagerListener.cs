using HockeyApp.Android.Objects;
using HockeyApp.Android;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class DefaultFeedbackManagerListener : FeedbackManagerListener
    {
        /// <summary>
        /// Returning true starts a fresh thread each time instead of resuming the user's existing
        /// one.
        /// </summary>
        public override bool ShouldCreateNewFeedbackThread()
        {
            // EXPLAIN: Indicates whether a new feedback thread should be created every time the Feedback Activity is shown.
            // EXPLAIN: By default, HockeyApp checks whether an existing thread exists for the respesctive user and resumes the thread.
            
            return true;
        }

        public override bool FeedbackAnswered(FeedbackMessage latestMessage)
        {
            // EXPLAIN: Indicates whether a new push notification and local notification should be created when feedback has been answered

            return false;
        }
    }
}

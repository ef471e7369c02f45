using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Feedback manager can capture inputs (like bluetooth printer outputs) and serve them through requests
    /// </summary>
    public interface IFeedbackInputManager
    {
        /// <summary>
        /// Show the feedback input output interface and start recording all feedback.
        /// </summary>
        /// <returns></returns>
        Task ShowFeedbackActivity();
    }
}

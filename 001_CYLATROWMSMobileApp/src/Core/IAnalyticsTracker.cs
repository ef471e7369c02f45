/*
 * Tracker contract for page views and named events, with parameters passed only as a dictionary.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAnalyticsTracker
    {
        void TrackPage(string pageId);
        void TrackEvent(string name);
        void TrackEvent(string name, IDictionary<string, string> parameters);
    }
}

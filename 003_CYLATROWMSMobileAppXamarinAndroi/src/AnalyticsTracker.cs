/*
 * Forwards page views and events to the HockeyApp MetricsManager. A page view is recorded as an
 * ordinary event named by its page id, so pages and events share one list of event names.
 */
using System.Collections.Generic;
using HockeyApp.Android.Metrics;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class AnalyticsTracker : IAnalyticsTracker
    {
        public void TrackPage(string pageId)
        {
            MetricsManager.TrackEvent(pageId);
        }

        public void TrackEvent(string name)
        {
            MetricsManager.TrackEvent(name);
        }

        public void TrackEvent(string name, IDictionary<string, string> parameters)
        {
            MetricsManager.TrackEvent(name, parameters);
        }
    }
}

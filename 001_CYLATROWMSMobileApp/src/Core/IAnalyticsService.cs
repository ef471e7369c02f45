/*
 * Contract for recording page views and named events, optionally with one key/value pair or a
 * dictionary of parameters.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAnalyticsService
    {
        void TrackPage(string pageId);
        void TrackEvent(string name);
        void TrackEvent(string name, string key, string value);
        void TrackEvent(string name, IDictionary<string, string> parameters);
    }
}

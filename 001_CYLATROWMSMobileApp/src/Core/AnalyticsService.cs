/*
 * Forwards page and event tracking to an injected tracker and mirrors every call into the logger.
 * The single key/value overload wraps its pair in a one-entry dictionary and goes through the
 * dictionary overload, so tracker and log receive parameters the same way either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class AnalyticsService : IAnalyticsService
    {
        private readonly IAnalyticsTracker tracker;
        private readonly ILogger logger;

        public AnalyticsService([NotNull] IAnalyticsTracker tracker, [NotNull] ILogger logger)
        {
            this.tracker = tracker ?? throw new ArgumentNullException(nameof(tracker));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void TrackPage(string pageId)
        {
            tracker.TrackPage(pageId);
            logger.Log("TrackPage: {0}", pageId);
        }

        public void TrackEvent(string name)
        {
            tracker.TrackEvent(name);
            logger.Log("TrackEvent: {0}", name);
        }

        public void TrackEvent(string name, string key, string value)
        {
            var parameters = new Dictionary<string, string>()
            {
                { key, value },
            };
            TrackEvent(name, parameters);
        }

        public void TrackEvent(string name, IDictionary<string, string> parameters)
        {
            tracker.TrackEvent(name, parameters);
            // Parameters are joined as key=value pairs separated by spaces, e.g. event click with
            // {a:1, b:2} logs "TrackEvent: click a=1 b=2".
            var msg = string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"));
            logger.Log($"TrackEvent: {name} {msg}");
        }
    }
}

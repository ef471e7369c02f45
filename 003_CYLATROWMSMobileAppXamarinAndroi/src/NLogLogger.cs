/*
 * Adapts an NLog Logger to the application's ILogger interface, writing every message at Info
 * level whether or not an exception accompanies it.
 */
using System;
using CYLATRO.WMS.MobileApp.Logging;
using NLog;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class NLogLogger : CYLATRO.WMS.MobileApp.Logging.ILogger
    {

        private readonly Logger log;

        public NLogLogger(Logger log)
        {
            this.log = log;
        }

        public void Log(string message, params object[] args)
        {
            this.log.Info(message, args);
        }

        public void Log(Exception exception, string message, params object[] args)
        {
            // A null exception is sent to the plain overload, so the event is logged without an
            // exception attached.
            if (exception == null)
            {
                this.Log(message, args);
                return;
            }
            this.log.Info(exception, message, args);
        }
    }
}

/*
 * Logs a format message with args, optionally together with an Exception.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Logging
{
    public interface ILogger
    {
        void Log(string message, params object[] args);

        void Log(Exception exception, string message, params object[] args);
    }
}

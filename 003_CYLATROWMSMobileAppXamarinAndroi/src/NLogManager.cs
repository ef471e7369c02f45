/*
 * Configures NLog once, in the constructor, so that events from every logger at every level reach
 * a size-capped file in the app's external files folder through a bounded asynchronous buffer.
 * Named loggers are then handed out wrapped as NLogLogger. The folder captured during
 * configuration is reused to build the log file path and to read the whole file back as text. A
 * failure while building the file target is written to the console, and the configuration built so
 * far is still activated.
 */
using System.IO;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Logging;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class NLogManager : ILogManager
    {

        private const string LogFileName = "wms.log";

        private const string FileTargetName = "file";

        private const string ConsoleTargetName = "console";

        private const string LayoutText = "${longdate} ${message} ${exception:format=ToString}";

        private const int MaxFileSize = 1000000;

        private readonly string logFileFolder;

        public NLogManager()
        {
            Layout layout = Layout.FromString(LayoutText);
            var config = new LoggingConfiguration();

            // Create targets and add them to the configuration 
            try
            {
                var fileTarget = new FileTarget { Layout = layout };
                this.logFileFolder = global::Android.App.Application.Context.GetExternalFilesDir(null).AbsolutePath;
                fileTarget.FileName = Path.Combine(this.logFileFolder, LogFileName); //path where the log files will be stored
                // Once the file grows past this many bytes it is archived, and MaxArchiveFiles of
                // 1 keeps at most one archived file next to the current one.
                fileTarget.ArchiveAboveSize = MaxFileSize; //maximum file size
                fileTarget.MaxArchiveFiles = 1;

                //Buffering of 100 units and discard if exceeds limit
                fileTarget.ConcurrentWrites = false;
                fileTarget.KeepFileOpen = true;
                fileTarget.OpenFileCacheTimeout = 30;

                config.AddTarget(FileTargetName, fileTarget);

                // Events wait in a queue of up to 100 entries; when it is full, events are
                // discarded rather than blocking the logging call.
                var wrapper = new AsyncTargetWrapper(fileTarget, 100, AsyncTargetWrapperOverflowAction.Discard); //number of log lines
                // The "*" pattern with minimum level Trace routes events from all loggers at all
                // levels to the buffered file target.
                var rule = new LoggingRule("*", LogLevel.Trace, wrapper);
                config.LoggingRules.Add(rule);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            // Activate the configuration
            LogManager.Configuration = config;
        }

        public string GetLogFilePath()
        {
            return Path.Combine(this.logFileFolder, LogFileName);
        }

        public async Task<string> GetLogFileContent()
        {
            try
            {
                Java.IO.File logFile = new Java.IO.File(this.logFileFolder, LogFileName);
                var text = new System.Text.StringBuilder();

                var br = new Java.IO.BufferedReader(new Java.IO.FileReader(logFile));
                string line;

                // Lines are rejoined with AppendLine, so the returned text uses the platform's
                // line ending.
                while ((line = await br.ReadLineAsync()) != null)
                {
                    text.AppendLine(line);
                }
                br.Close();
                return text.ToString();
            }
            catch (System.Exception ex)
            {
                // On failure, such as a missing file, the exception text is returned in place of
                // the content.
                return ex.ToString();
            }
        }

        public CYLATRO.WMS.MobileApp.Logging.ILogger GetLog(string name = "")
        {
            var log = LogManager.GetLogger(name);
            return new NLogLogger(log);
        }
    }
}

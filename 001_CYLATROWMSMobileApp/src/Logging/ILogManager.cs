/*
 * Supplies ILogger instances by name, empty by default, plus the log file's path and its content.
 */
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Logging
{
    public interface ILogManager
    {
        ILogger GetLog(string name = "");
        string GetLogFilePath();
        Task<string> GetLogFileContent();
    }
}

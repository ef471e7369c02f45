/*
 * Supplies a tracing context, either async or without logging, and the current user's id, email
 * and name.
 */
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Logging
{
    public interface ITracingContextProvider
    {
        Task<string> GetTracingContext();

        string GetTracingContextWithoutLog();

        string GetUserId();

        string GetUserEmail();

        string GetUserName();
    }
}

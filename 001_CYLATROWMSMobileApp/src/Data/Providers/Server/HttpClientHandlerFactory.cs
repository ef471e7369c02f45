/*
 * Returns a new HttpClientHandler with default settings on every call, so no two callers share a
 * handler.
 */
using System.Net.Http;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class HttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        public HttpClientHandler CreateHttpClientHandler() => new HttpClientHandler();
    }
}

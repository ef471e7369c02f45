/*
 * Builds a new HttpClientAdaptor on every call. Each caller owns the result and must dispose it,
 * which also disposes its handler.
 */
using System;
using System.Net.Http;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class HttpClientFactory : IHttpClientFactory
    {
        public IHttpClient CreateHttpClient(HttpClientHandler handler, Uri baseAddress, TimeSpan timeout)
        {
            return new HttpClientAdaptor(handler, baseAddress, timeout);
        }
    }
}

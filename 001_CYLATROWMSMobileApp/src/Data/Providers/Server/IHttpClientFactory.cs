/*
 * Builds a client from a handler, a base address and a timeout, returning IHttpClient rather than
 * HttpClient itself.
 */
using System;
using System.Net.Http;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public interface IHttpClientFactory
    {
        IHttpClient CreateHttpClient(HttpClientHandler handler, Uri baseAddress, TimeSpan timeout);
    }
}

/*
 * Wraps one HttpClient behind IHttpClient. The handler, base address and timeout are fixed at
 * construction, and every send is passed straight through.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public sealed class HttpClientAdaptor : IHttpClient
    {
        private readonly HttpClient httpClient;

        /// <summary>
        /// A null handler or address fails here, not at the first request. The timeout is not
        /// checked, so HttpClient's own range rules apply when it is set.
        /// </summary>
        public HttpClientAdaptor(HttpClientHandler handler, Uri baseAddress, TimeSpan timeout)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            if (baseAddress == null)
            {
                throw new ArgumentNullException(nameof(baseAddress));
            }

            // The client is built with the single-argument constructor, so disposing this adaptor
            // also disposes the handler passed in.
            this.httpClient = new HttpClient(handler)
            {
                BaseAddress = baseAddress,
                Timeout = timeout
            };
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken)
        {
            return this.httpClient.SendAsync(request, completionOption, cancellationToken);
        }

        public void Dispose()
        {
            this.httpClient?.Dispose();
        }
    }
}

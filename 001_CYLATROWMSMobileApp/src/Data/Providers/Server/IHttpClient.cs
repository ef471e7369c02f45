using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
	/// Interface for HttpClient.
	/// The sole purpose of this interface is to facilitate mocking of the client.
	/// </summary>
	public interface IHttpClient : IDisposable
    {
        /// <summary>
        /// Same signature as HttpClient.SendAsync, so a real client can be wrapped directly.
        /// </summary>
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, HttpCompletionOption completionOption, CancellationToken cancellationToken);
    }
}

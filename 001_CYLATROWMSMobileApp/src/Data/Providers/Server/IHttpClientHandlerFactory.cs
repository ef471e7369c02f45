/*
 * Supplies HttpClientHandler instances, such as the one that IHttpClientFactory.CreateHttpClient
 * takes.
 */
using System.Net.Http;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public interface IHttpClientHandlerFactory
    {
        HttpClientHandler CreateHttpClientHandler();
    }
}

using System.Diagnostics.CodeAnalysis;
using System.Net.Http;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    /// <summary>
    /// HttpResponseData for string requests
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HttpStringResponse
    {
        /// <summary>
        /// The Http message
        /// </summary>
        public HttpResponseMessage Message { get; set; }

        /// <summary>
        /// The content of the http message
        /// </summary>
        public string Content { get; set; }
    }
}

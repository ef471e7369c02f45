using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.Data.Exceptions
{
    /// <summary>
    /// The server refused the request (HTTP 403); Content carries the partial result the server sent with it.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ForbiddenContentException : DataProviderException
    {
        public ForbiddenContentException(string message) : base(message)
        {
        }

        public object Content { get; set; }
    }
}

using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.Data.Exceptions
{
    /// <summary>
    /// The server refused the session token (HTTP 401). Its message is empty, so ExceptionHandler shows its own
    /// text (login_invalid_token).
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class UnauthorizedException : DataProviderException
    {
        public UnauthorizedException() : base(string.Empty)
        {
        }
    }
}

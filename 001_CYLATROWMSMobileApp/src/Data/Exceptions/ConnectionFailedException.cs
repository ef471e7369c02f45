using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.Data.Exceptions
{
    /// <summary>
    /// The mobile server cannot be reached, or no server address is set.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ConnectionFailedException : DataProviderException
    {
        public ConnectionFailedException(string message) : base(message)
        {
        }
    }
}

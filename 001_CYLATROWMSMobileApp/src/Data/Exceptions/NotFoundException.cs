using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.WMS.MobileApp.Data.Exceptions
{
    /// <summary>
    /// The requested object does not exist (HTTP 404, or nothing found in the demo data).
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class NotFoundException : DataProviderException
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }
}

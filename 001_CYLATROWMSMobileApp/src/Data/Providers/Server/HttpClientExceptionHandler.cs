/*
 * Ignores every exception passed to it. Subclasses override the virtual method to react to
 * failures.
 */
using System;
using System.Threading;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class HttpClientExceptionHandler : IHttpClientExceptionHandler
    {
        public virtual void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier)
        {
        }
    }
}

/*
 * Handles an exception from an HTTP request, given that request's cancellation token and a Guid
 * that identifies the request.
 */
using System;
using System.Threading;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public interface IHttpClientExceptionHandler
    {
        void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier);
    }
}

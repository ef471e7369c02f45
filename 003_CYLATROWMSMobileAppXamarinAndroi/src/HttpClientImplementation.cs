/*
 * Adapts the shared HTTP layer to Android. AndroidHttpClientHandlerFactory builds an
 * AndroidClientHandler whose connect and read timeouts come from the ConnectionTimeout setting.
 * AndroidHttpClientExceptionHandler turns Java socket failures into ConnectionFailedException with
 * localized messages, and passes everything else to the base handler.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using Java.Net;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Service;
using Xamarin.Android.Net;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class AndroidHttpClientExceptionHandler : HttpClientExceptionHandler
    {
        private readonly ILogger logger;
        private readonly ILocalizationProvider localizationProvider;

        public AndroidHttpClientExceptionHandler(ILogger logger, ILocalizationProvider localizationProvider)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        /// <summary>
        /// The handler either throws or delegates; it never returns normally from the two mapped
        /// cases.
        /// </summary>
        public override void HandleException(Exception exception, CancellationToken cancellationToken, Guid requestIdentifier)
        {
            // BEWARE: In some cases Java threads might throw a SocketTimeoutException which will fail to be mapped to a TaskCancelledException on upper layers.
            // https://stackoverflow.com/questions/21405126/java-net-sockettimeoutexception-vs-org-apache-http-conn-connecttimeoutexception

            if (exception is SocketTimeoutException && !cancellationToken.IsCancellationRequested)
            {
                // A timeout only counts as one when the caller did not cancel. With cancellation
                // requested, the exception falls through to the checks below and then to the base
                // handler.
                logger.Log(exception, $"Request {requestIdentifier} Timeout");
                throw new ConnectionFailedException(localizationProvider.Localize("no_connection_timeout"));
            }

            // Because && binds tighter than ||, this matches any SocketException, or a
            // WebException whose inner exception is a Java ConnectException.
            if (exception is SocketException || exception is WebException && exception.InnerException is ConnectException)
            {
                logger.Log(exception, $"Request {requestIdentifier}");
                throw new ConnectionFailedException(localizationProvider.Localize("no_connection"));
            }

            // Every other exception keeps the base class's handling.
            base.HandleException(exception, cancellationToken, requestIdentifier);
        }
    }

    public class AndroidHttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        private readonly ISettingsData settingsData;

        public AndroidHttpClientHandlerFactory(ISettingsData settingsData)
        {
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        }

        public HttpClientHandler CreateHttpClientHandler()
        {
            // ConnectionTimeout is in milliseconds; for example, 30000 gives a 30-second limit for
            // both connecting and each read.
            var timeout = TimeSpan.FromMilliseconds(settingsData.ConnectionTimeout);

            // BEWARE: We're not using an Android HTTP client handler for custom CA certificates here, since initialization is handled before the application starts
            var handler = new AndroidClientHandler
            {
                ConnectTimeout = timeout,
                ReadTimeout = timeout
            };

            return handler;
        }
    }
}

/*
 * Logs an exception and turns it into a single error message broadcast to the user. Null input is
 * ignored. Nested aggregate wrappers are unwrapped to their first inner exception. The exact
 * runtime type then selects the message: data and connection errors show their own text;
 * unauthorized errors also log the user out and return to startup; anything else shows a localized
 * generic text.
 */
using System;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ExceptionHandler : IExceptionHandler
    {
        private readonly ILogger logger;

        public ExceptionHandler(
            IApplicationController applicationController,
            ITextBroadcastService broadcastService,
            ILocalizationProvider localizationProvider, 
            ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            ApplicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            BroadcastService = broadcastService ?? throw new ArgumentNullException(nameof(broadcastService));
            LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        private IApplicationController ApplicationController { get; }
        private ITextBroadcastService BroadcastService { get; }
        private ILocalizationProvider LocalizationProvider { get; }

        public void HandleException(Exception exception)
        {
            if (exception == default(Exception))
            {
                return;
            }
            
            // Logging happens before unwrapping, so the log receives the whole aggregate with
            // every inner exception, while the user sees at most the first.
            logger.Log(exception, nameof(ExceptionHandler));

            // Example: an AggregateException wrapping another AggregateException that wraps a
            // NotFoundException unwraps in two passes to the NotFoundException. An aggregate with
            // no inner exceptions stays as it is and gets the fallback message.
            while (exception is AggregateException && ((AggregateException)exception).InnerExceptions.Count > 0)
            {
                if (((AggregateException)exception).InnerException != null)
                {
                    exception = ((AggregateException)exception).InnerException;    
                }
                else
                {
                    break;
                }
            }
            
            // Types are compared with == rather than is, so a subclass of a listed exception does
            // not match and falls through to the generic message.
            var exceptionType = exception.GetType();

            // General Http Errors (these are displayed with the original error message)
            if (exceptionType == typeof(DataProviderException) ||
                exceptionType == typeof(ConnectionFailedException) ||
                exceptionType == typeof(ForbiddenContentException) || 
                exceptionType == typeof(NotFoundException))
            {
                BroadcastService.Broadcast(TextBroadcastType.Error, exception.Message);
                return;
            }
            
            // The logout chain is null-conditional, so a missing view model or user state skips
            // the logout silently, but navigation and the message still happen.
            if (exceptionType == typeof(UnauthorizedException))
            {
                // Log out and navigate to the startup screen.
                ApplicationController.MenuViewModel?.UserStateViewModel?.UserState?.Logout();
                ApplicationController.NavigateToStartup();

                // An unauthorized error with an empty message shows the localized invalid-token
                // text instead.
                var errorMessage = string.IsNullOrEmpty(exception.Message)
                    ? LocalizationProvider.Localize("login_invalid_token")
                    : exception.Message;
                BroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                
                return;
            }
            
            // Fallback Error Message.
            var fallbackErrorMessage = LocalizationProvider.Localize("unknown_exception");
            BroadcastService.Broadcast(TextBroadcastType.Error, fallbackErrorMessage);
        }
    }
}

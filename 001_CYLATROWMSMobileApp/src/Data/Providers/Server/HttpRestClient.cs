/*
 * Sends HTTP requests to the currently selected mobile server and turns the replies into strings,
 * settings updates or typed exceptions. The public helpers (Login, Get, Post, Delete, TestIp,
 * Authorized, Logout) build a request, SendJsonRequestMessage adds a bearer token and a JSON body,
 * and SendRequestMessage sends it through a new client, logs both sides and maps status codes to
 * exceptions. The base URL is cached in requestUrl, built from settingsData, and dropped whenever
 * the current mobile server changes. Response headers feed back into settingsData: NewToken
 * replaces the stored token, ServerVersion updates the stored version, and a 401 clears the token.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public class HttpRestClient : IHttpRestClient
    {
        /// <summary>
        /// Limit, in characters, on the logged response body; a 7000-character body is logged as
        /// its first 5000 characters followed by "...".
        /// </summary>
        private const int MaxLogContentLength = 5000;

        private readonly ILogger logger;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IHttpClientHandlerFactory httpClientHandlerFactory;
        private readonly IHttpClientExceptionHandler exceptionHandler;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ISettingsData settingsData;
        private readonly IApplicationInfo applicationInfo;

        /// <summary>
        /// Completed base URL shared by every request that passes no explicit base; null or empty
        /// means GetRequestUrl must rebuild it from the current mobile server.
        /// </summary>
        private string requestUrl = string.Empty;

        public HttpRestClient(
            IHttpClientFactory httpClientFactory,
            IHttpClientHandlerFactory httpClientHandlerFactory,
            IHttpClientExceptionHandler exceptionHandler,
            ISettingsData settingsData,
            ILocalizationProvider localizationProvider,
            ILogger logger,
            IApplicationInfo applicationInfo
        )
        {
            this.httpClientFactory = httpClientFactory
                ?? throw new ArgumentNullException(nameof(httpClientFactory));
            this.httpClientHandlerFactory = httpClientHandlerFactory
                ?? throw new ArgumentNullException(nameof(httpClientHandlerFactory));
            this.exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
            this.localizationProvider = localizationProvider
                ?? throw new ArgumentNullException(nameof(localizationProvider));
            this.settingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            // Lets a server switch invalidate the cached URL, so the next request is built against
            // the new server instead of the old one.
            this.settingsData.OnCurrentMobileServerChanged += SettingsData_OnCurrentMobileServerChanged;
        }

        public string GetRequestUrl()
        {
            // Lazy build: the URL is derived from settings only once and then reused until a
            // server change or SetRequestUrl replaces it.
            if (string.IsNullOrEmpty(requestUrl))
            {
                var mobileServerUrl = settingsData.CurrentMobileServer?.Url;
                if (string.IsNullOrEmpty(mobileServerUrl))
                {
                    // With no server URL configured there is no fallback; the missing URL is
                    // reported as a connection failure with localized text.
                    throw new ConnectionFailedException(
                        localizationProvider.Localize("url_not_nullable")
                    );
                }

                requestUrl = CompleteRequestUrl(mobileServerUrl);
            }

            return requestUrl;
        }

        public void SetRequestUrl(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ConnectionFailedException(
                    localizationProvider.Localize("url_not_nullable")
                );
            }

            // The override lasts only until the next OnCurrentMobileServerChanged event, which
            // nulls the cache and makes GetRequestUrl fall back to settings.
            requestUrl = CompleteRequestUrl(value);
        }

        public async Task<HttpStringResponse> SendRequestMessage(
            CancellationToken cancellationToken,
            HttpRequestMessage requestMessage,
            string baseUrl = null,
            string stringContent = null)
        {
            // One id ties the request log line, the response log line and the ClientRequestId
            // header together, so a server-side entry can be matched to this client's log.
            var identifier = Guid.NewGuid();

            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // An explicit baseUrl bypasses the cache entirely; TestIp relies on this to probe
                // an address without touching requestUrl.
                var baseAddressString = baseUrl ?? GetRequestUrl();

                LogRequestMessage(identifier, requestMessage, baseAddressString, stringContent);
                // Headers are added after logging, so they do not appear in the request log line;
                // an HttpRequestMessage can be sent only once, so callers must build a new one per
                // call.
                AddDefaultHeadersToRequestMessage(requestMessage, identifier.ToString());

                // A new client and handler are created and disposed for each request, with the
                // timeout taken from settingsData.ConnectionTimeout in milliseconds.
                using (var client = CreateHttpClient(baseAddressString))
                {
                    // ResponseContentRead buffers the whole body before returning, so the later
                    // content read does not wait on the network.
                    HttpResponseMessage responseMessage = await client
                        .SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead, cancellationToken);

                    // Runs before any status handling, so a reply from a rejected server type
                    // fails even when its status is 200.
                    CheckForOldMobileServer(responseMessage.Headers);

                    string responseContentString = await ReadStringContentFromMessage(responseMessage);

                    cancellationToken.ThrowIfCancellationRequested();
                    LogResponseMessage(identifier, responseMessage, responseContentString);
                    // Token renewal happens before the status switch, so a NewToken on an error
                    // reply is still stored; on a 401 it is cleared again right after.
                    ReadNewTokenFromResponseMessageHeaders(responseMessage.Headers);

                    // Only 200 returns normally; every other status, including other 2xx codes
                    // such as 201 or 204, ends in an exception.
                    switch (responseMessage.StatusCode)
                    {
                        case HttpStatusCode.Forbidden:
                            // The body is expected to be JSON matching MobileForbiddenContentDto.
                            HandleForbiddenResponse(responseContentString);
                            break;

                        case HttpStatusCode.Unauthorized:
                            HandleUnauthorizedResponse();
                            break;

                        case HttpStatusCode.NotFound:
                            HandleNotFoundResponse();
                            break;

                        case HttpStatusCode.InternalServerError:
                            HandleInternalServerErrorResponse();
                            break;
                        case HttpStatusCode.BadRequest:
                            // Both the message and the body are passed because the error details
                            // may come either in headers or in the body.
                            HandleBadRequestResponse(responseMessage, responseContentString);
                            break;

                        default:
                            if (responseMessage.StatusCode != HttpStatusCode.OK)
                            {
                                HandleNonSuccessfulResponse(responseMessage.StatusCode);
                            }

                            break;
                    }

                    return new HttpStringResponse
                    {
                        Message = responseMessage,
                        Content = responseContentString,
                    };
                }
            }
            catch (OperationCanceledException ex)
            {
                // An HttpClient timeout surfaces as a cancellation whose token is not the
                // caller's; the caller's own cancellation is rethrown unchanged, so callers can
                // tell the two apart.
                if (ex.CancellationToken != cancellationToken && !cancellationToken.IsCancellationRequested)
                {
                    logger.Log(ex, $"Request {identifier} Timeout");
                    throw new ConnectionFailedException(localizationProvider.Localize("no_connection_timeout"));
                }

                throw;
            }
            catch (HttpRequestException ex)
            {
                // Transport-level failures, such as a refused connection or an unresolved host,
                // become a localized "no connection" error.
                logger.Log(ex, $"Request {identifier}");
                throw new ConnectionFailedException(localizationProvider.Localize("no_connection"));
            }
            catch (Exception ex)
            {
                // Everything else, including the typed exceptions raised by the status handlers
                // and the server-type check, is passed to exceptionHandler and then rethrown with
                // its original stack trace.
                exceptionHandler.HandleException(ex, cancellationToken, identifier);
                throw;
            }
        }

        public async Task<HttpStringResponse> SendJsonRequestMessage(
            CancellationToken cancellationToken,
            string path,
            HttpMethod method,
            object body = null,
            string baseUrl = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The path is relative and is resolved against the client's base address, which ends
            // in "/" after CompleteRequestUrl.
            var requestMessage = new HttpRequestMessage(method, path);
            // The token is attached only when the request goes to the current server: no explicit
            // base, or a base equal to the cached URL. The Url check short-circuits before
            // GetRequestUrl, which would otherwise throw when no server is set.
            if (!string.IsNullOrEmpty(settingsData.CurrentMobileServer?.Token)
                && (baseUrl == null
                    || (!string.IsNullOrEmpty(settingsData.CurrentMobileServer?.Url) && baseUrl == GetRequestUrl())))
            {
                requestMessage.Headers.Add("Authorization", "bearer " + settingsData.CurrentMobileServer?.Token);
            }

            string serializedObject = null;
            if (body != null)
            {
                // The serialized text is also passed down so the request log shows the JSON body.
                serializedObject = JsonConvert.SerializeObject(body);
                if (string.IsNullOrEmpty(serializedObject))
                {
                    throw new InvalidOperationException(
                        $"{nameof(HttpRestClient)}.{nameof(SendJsonRequestMessage)}: serializedObject is null or empty");
                }

                requestMessage.Content = new StringContent(serializedObject, System.Text.Encoding.UTF8, "application/json");
            }

            cancellationToken.ThrowIfCancellationRequested();
            return await SendRequestMessage(cancellationToken, requestMessage, baseUrl, serializedObject);
        }

        /// <summary>
        /// Probes an address with GET "connection" and returns a MobileServer carrying the
        /// completed URL and the ServerVersion header; a non-200 reply already throws inside
        /// SendRequestMessage.
        /// </summary>
        public async Task<MobileServer> TestIp(CancellationToken cancellationToken, string ipAddress)
        {
            // This local shadows the requestUrl field, so probing never changes the cached URL,
            // and the Authorization header is left off unless the address equals the current
            // server URL.
            string requestUrl = CompleteRequestUrl(ipAddress);

            var response = await SendJsonRequestMessage(
                cancellationToken,
                "connection",
                HttpMethod.Get,
                null,
                requestUrl);

            if (response is null || response.Message?.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            var mobileServer = new MobileServer() {Url = requestUrl};
            if (response.Message.Headers.TryGetValues("ServerVersion", out var values))
            {
                mobileServer.Version = values.FirstOrDefault();
            }

            return mobileServer;
        }

        /// <summary>
        /// Check if current token is still valid
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns>if token is still valid returns session_info</returns>
        public async Task<string> Authorized(CancellationToken cancellationToken)
        {
            // Only logged; the request is still sent, just without an Authorization header.
            if (string.IsNullOrEmpty(settingsData.CurrentMobileServer?.Token))
            {
                logger.Log("Authorized-Request without token");
            }
            var response = await SendJsonRequestMessage(
                               cancellationToken,
                               "authorized",
                               HttpMethod.Get);

            // On success the server version from the headers is stored as well.
            if (response is not null and { Message: { StatusCode: HttpStatusCode.OK } })
            {
                ReadServerVersionFromResponseMessageHeaders(response?.Message?.Headers);
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// Logout the current user
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns>true if logout was successful - if false, current login token is still valid</returns>
        public async Task<bool> Logout(CancellationToken cancellationToken)
        {
            // Any failure, including cancellation, yields false and leaves the stored token
            // untouched.
            try
            {
                var response = await SendJsonRequestMessage(
                    cancellationToken,
                    "logout",
                    HttpMethod.Get);

                if (response is { Message: { StatusCode : HttpStatusCode.OK } })
                {
                    logger.Log($"{nameof(HttpRestClient)}.{nameof(Logout)} SetCurrentMobileServerToken(null)");
                    // The token is cleared only after the server confirms the logout with a 200.
                    settingsData.SetCurrentMobileServerToken(null);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<string> Login(CancellationToken cancellationToken, string loginName, string password)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Sent through SendRequestMessage directly, so it never gets a bearer header, even if
            // an old token is stored.
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, "token");
            requestMessage.Headers.Add("ContentType", "x-form-urlencoded");

            // Credentials and device details are form-encoded; applicationInfo is read afresh on
            // every login.
            var body = new[]
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", loginName),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("appversion", applicationInfo.GetTechnicalVersion()),
                new KeyValuePair<string, string>("platform", applicationInfo.GetPlatform()),
                new KeyValuePair<string, string>("osversion", applicationInfo.GetOsVersion()),
                new KeyValuePair<string, string>("deviceinfo", applicationInfo.GetDeviceInfo()),
                new KeyValuePair<string, string>("devicename", applicationInfo.GetDeviceName()),
                new KeyValuePair<string, string>("macAdress", applicationInfo.GetMacAddress()), };

            requestMessage.Content = new FormUrlEncodedContent(body);

            // No stringContent is passed, so the form body, including the password, is left out of
            // the request log line.
            HttpStringResponse requestResult = await SendRequestMessage(cancellationToken, requestMessage);

            cancellationToken.ThrowIfCancellationRequested();

            if (requestResult.Message.StatusCode == HttpStatusCode.OK)
            {
                // Parses the reply, stores the token and user name, and returns the session info.
                return HandleSuccessfulLoginResponse(loginName, requestResult);
            }

            return null;
        }

        /// <summary>
        /// Returns the raw body text of a 200 reply; callers deserialize it themselves.
        /// </summary>
        public async Task<string> Get(CancellationToken cancellationToken, string url)
        {
            var response = await SendJsonRequestMessage(cancellationToken, url, HttpMethod.Get);
            if (response is { Message: { StatusCode: HttpStatusCode.OK } })
            {
                return response.Content;
            }

            return null;
        }

        public async Task<string> Post(CancellationToken cancellationToken, string url, object body)
        {
            var response = await SendJsonRequestMessage(cancellationToken, url, HttpMethod.Post, body);
            if (response is { Message: { StatusCode: HttpStatusCode.OK } })
            {
                return response.Content;
            }

            return null;
        }

        /// <summary>
        /// True only for a 200 reply; the body is ignored.
        /// </summary>
        public async Task<bool> Delete(CancellationToken cancellationToken, string url)
        {
            var response = await SendJsonRequestMessage(cancellationToken, url, HttpMethod.Delete);

            if (response is { Message: { StatusCode: HttpStatusCode.OK } })
            {
                return true;
            }

            return false;
        }

        private string CompleteRequestUrl(string value)
        {
            string completeUrl = value;
            if (!completeUrl.StartsWith("http://") && !completeUrl.StartsWith("https://"))
            {
                completeUrl = $"http://{completeUrl}";
            }

            if (!completeUrl.EndsWith("/"))
            {
                completeUrl += "/";
            }

            return completeUrl;
        }

        private void SettingsData_OnCurrentMobileServerChanged()
        {
            // Set to null rather than empty; GetRequestUrl checks with IsNullOrEmpty, so both
            // force a rebuild.
            requestUrl = null;
        }

        private void AddDefaultHeadersToRequestMessage(
            HttpRequestMessage httpRequestMessage,
            string identifier
        )
        {
            httpRequestMessage.Headers.Add("Cache-Control", "no-cache");
            httpRequestMessage.Headers.Add("Accept", "application/json; charset=utf-8");

            // ClientVersion is sent only when the application reports one; ClientRequestId carries
            // the per-request id from SendRequestMessage.
            var clientVersion = applicationInfo.GetTechnicalVersion();
            if (clientVersion != null)
            {
                httpRequestMessage.Headers.Add("ClientVersion", clientVersion);
            }

            if (identifier != null)
            {
                httpRequestMessage.Headers.Add("ClientRequestId", identifier);
            }
        }

        private void HandleNonSuccessfulResponse(HttpStatusCode statusCode)
        {
            // The status is passed as a localization argument, e.g. 503 arrives as
            // ServiceUnavailable.
            throw new DataProviderException(
                localizationProvider.Localize("RestClient_Error_Status", statusCode)
            );
        }

        private void HandleNotFoundResponse()
        {
            throw new NotFoundException(
                localizationProvider.Localize("RestClient_Error_NotFound")
            );
        }

        private void HandleInternalServerErrorResponse()
        {
            throw new DataProviderException(
                localizationProvider.Localize("RestClient_Error_InternalServerError")
            );
        }

        private void HandleUnauthorizedResponse()
        {
            // Clearing the token before throwing means later requests go without Authorization
            // until a new login stores a token.
            logger.Log($"{nameof(HttpRestClient)}.{nameof(HandleUnauthorizedResponse)} SetCurrentMobileServerToken(null)");
            settingsData.SetCurrentMobileServerToken(null);

            throw new UnauthorizedException();
        }

        private void HandleForbiddenResponse(string responseContent)
        {
            // Index selects the localized server text, and Description is the fallback; the
            // server's Content travels with the exception for callers.
            var errorModel = JsonConvert.DeserializeObject<MobileForbiddenContentDto>(responseContent);
            var index = errorModel.Index;
            throw new ForbiddenContentException(
                localizationProvider.LocalizeServerWithDefault(index, errorModel.Description))
            {
                Content = errorModel.Content
            };
        }

        /// <summary>
        /// Every handler throws once it produces a message, so the order sets precedence: an
        /// ErrorMessage header wins, then the body, and otherwise the generic status error.
        /// </summary>
        private void HandleBadRequestResponse(HttpResponseMessage responseMessage, string responseContent)
        {
            var errorMessage = GetResponseHeaderValue(responseMessage, "ErrorMessage");
            if (!string.IsNullOrEmpty(errorMessage))
            {
                HandleBadRequestResponseWithHeader(responseMessage, errorMessage);
            }

            if (!string.IsNullOrEmpty(responseContent))
            {
                HandleBadRequestResponseWithContent(responseMessage, responseContent);
            }

            HandleNonSuccessfulResponse(responseMessage.StatusCode);
        }

        private void HandleBadRequestResponseWithContent(HttpResponseMessage responseMessage, string responseContent)
        {
            string errorMessage = null;

            try
            {
                // Parse or localization failures are logged and swallowed, leaving errorMessage
                // empty so HandleBadRequestResponse falls through to the generic status error.
                var responseContentContract =
                    JsonConvert.DeserializeObject<BadAuthRequestResponseContent>(responseContent);
                var errorId = responseContentContract?.Error;
                // ErrorArguments header values are passed as formatting arguments for the
                // localized server message.
                var errorArguments = GetResponseHeaderValues(responseMessage, "ErrorArguments");

                errorMessage = localizationProvider.LocalizeServerWithDefault(
                    errorId,
                    responseContentContract?.ErrorDescription,
                    errorArguments);
            }
            catch (Exception exception)
            {
                logger.Log(exception, "Error parsing BadRequest response: {0}", responseContent);
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new DataProviderException(errorMessage);
            }
        }

        private void HandleBadRequestResponseWithHeader(HttpResponseMessage responseMessage, string errorMessage)
        {
            var errorId = GetResponseHeaderValue(responseMessage, "ErrorId");
            var errorArguments = GetResponseHeaderValues(responseMessage, "ErrorArguments");
            // ErrorId selects the localized text, and the ErrorMessage header is its fallback.
            throw new DataProviderException(localizationProvider.LocalizeServerWithDefault(errorId, errorMessage, errorArguments));
        }

        private string[] GetResponseHeaderValues(HttpResponseMessage responseMessage, string key)
        {
            // A missing header gives an empty array rather than null, so localization always
            // receives an argument list.
            if (!(responseMessage.Headers?.TryGetValues(key, out var values) ?? false) || values == null)
            {
                return new string[0];
            }

            // Multiple header values and comma-separated entries are flattened and trimmed: values
            // "a, b" and "c" give ["a", "b", "c"].
            return values.SelectMany(v => v.Split(',').Select(i => i.Trim())).ToArray();
        }

        private string GetResponseHeaderValue(HttpResponseMessage responseMessage, string key)
        {
            if (!(responseMessage.Headers?.TryGetValues(key, out var values) ?? false) || values == null)
            {
                return null;
            }

            // Only the first value of a repeated header is used.
            return values.FirstOrDefault();
        }

        private void ReadNewTokenFromResponseMessageHeaders(HttpResponseHeaders headers)
        {
            if (headers.TryGetValues("NewToken", out var values))
            {
                var value = values.FirstOrDefault();
                // An empty NewToken is ignored, so it never erases a valid stored token.
                if (!string.IsNullOrEmpty(value))
                {
                    settingsData.SetCurrentMobileServerToken(value);
                }
            }
        }

        private void ReadServerVersionFromResponseMessageHeaders(HttpResponseHeaders headers)
        {
            if (headers == null)
            {
                return;
            }

            if (headers.TryGetValues("ServerVersion", out var values))
            {
                // The first ServerVersion value is stored as the current server's version.
                settingsData.SetCurrentMobileServerVersion(values.FirstOrDefault());
            }
        }

        private void CheckForOldMobileServer(HttpResponseHeaders headers)
        {
            if (headers == null)
            {
                return;
            }

            // Check server type
            if (headers.TryGetValues("Server", out var values))
            {
                // Matches a substring of the Server header; a match is reported as a connection
                // failure with localized old-server text, so the caller treats it like an
                // unreachable server.
                var server = values.FirstOrDefault();
                if (server != null && server.Contains("RedCoronaEmbedded"))
                {
                    throw new ConnectionFailedException(
                        localizationProvider.Localize("RestClient_Error_OldServer")
                    );
                }
            }
        }

        private async Task<string> ReadStringContentFromMessage(HttpResponseMessage responseMessage)
        {
            string content = null;

            if (responseMessage.Content != null)
            {
                try
                {
                    // Read failures are swallowed and give null content, so logging and status
                    // handling continue without a body.
                    content = await responseMessage.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return content;
        }

        private IHttpClient CreateHttpClient(string baseAddressString)
        {
            HttpClientHandler httpClientHandler = httpClientHandlerFactory.CreateHttpClientHandler();
            // Deflate and GZip responses are decompressed transparently, so the content read gets
            // plain text.
            httpClientHandler.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            return httpClientFactory.CreateHttpClient(
                httpClientHandler,
                new Uri(baseAddressString),
                TimeSpan.FromMilliseconds(settingsData.ConnectionTimeout)
            );
        }

        private void LogRequestMessage(
            Guid identifier,
            HttpRequestMessage requestMessage,
            string baseAddressString,
            string requestContent = null)
        {
            logger.Log($"Request {identifier} {baseAddressString}{requestMessage.RequestUri} {requestMessage.Method} {requestContent}");
        }

        private void LogResponseMessage(
            Guid identifier,
            HttpResponseMessage responseMessage,
            string content)
        {
            // replaces stored images with placeholder
            var replacedContent = System.Text.RegularExpressions.Regex.Replace(content ?? string.Empty, "\"bild\":\"([^\"]+)\"", "\"bild\":\"...\"");
            // Masks the access_token value that a successful login returns in its body.
            replacedContent = System.Text.RegularExpressions.Regex.Replace(replacedContent, "\"access_token\"\\s*:\\s*\"[^\"]*\"", "\"access_token\":\"***\"");
            // Truncation happens after masking, so both patterns are applied to the full body
            // before it is shortened.
            var truncatedReplacedContent = replacedContent.Length > MaxLogContentLength
                ? replacedContent.Substring(0, MaxLogContentLength) + "..."
                : replacedContent;
            // The response's ToString includes its headers, so a renewed token would otherwise
            // reach the log.
            var maskedResponseMessage = System.Text.RegularExpressions.Regex.Replace(responseMessage.ToString(), "NewToken: [^\\r\\n]*", "NewToken: ***");
            logger.Log($"Response {identifier} {maskedResponseMessage} {truncatedReplacedContent}");
        }

        private string HandleSuccessfulLoginResponse(string loginName, HttpStringResponse response)
        {
            // Parsed dynamically; a missing key yields null, which the following check turns into
            // a DataProviderException.
            dynamic loginData = JsonConvert.DeserializeObject(response.Content);
            string token = loginData["access_token"];
            string sessionInfo = loginData["session_info"];

            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(sessionInfo))
            {
                throw new DataProviderException("Missing access_token or session_info");
            }

            // Storing the token here makes later JSON requests send it as a bearer token.
            settingsData.SetCurrentMobileServerToken(token);
            settingsData.SetCurrentMobileServerLastLoginUserName(loginName);

            ReadServerVersionFromResponseMessageHeaders(response?.Message?.Headers);

            return sessionInfo;
        }
    }
}

using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.HttpService.Authentification;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Helper
{
    /// <summary>
    /// All instances share one static cookie container, so cookies set by any response are sent
    /// with every later request in the process until ClearCookies is called.
    /// </summary>
    public class HttpService : IHttpService
    {
        private static readonly ILog log = new DefaultLoggerAdapter<HttpService>();
        private static CookieContainer cookieContainer = new CookieContainer();

        /// <summary>
        /// This replaces the container instead of emptying it. A request that has already taken the
        /// old container keeps using it.
        /// </summary>
        public void ClearCookies() {
            cookieContainer = new CookieContainer();
        }

        public async Task<HttpResult> GetHttpResponseAsync(HTTPMethod httpMethod,
            string url,
            DefaultHttpAuthentification authentification,
            bool isNoContentAllowed,
            bool isEsriRequest,
            string statusMessage = null,
            Action<string, bool> statusCallback = null,
            int? timeoutMs = null)
        {
            // Runs the blocking request on a thread-pool thread. ConfigureAwait(false) means the
            // caller's context is not captured for the continuation.
            return await Task.Run(() => GetHttpResponse(httpMethod, url, authentification, isNoContentAllowed, isEsriRequest, statusMessage, statusCallback, timeoutMs)).ConfigureAwait(false);
        }

        /// <summary>
        /// Executes a http request.
        /// After execution the error messages will be translated to the application language.
        /// </summary>
        /// <param name="url">The url with parameters.</param>
        /// <param name="isNoContentAllowed">
        ///     true if response value can be empty.
        ///     If true and an empty response is given no warning is passed to the status callback.
        /// </param>
        /// <returns>
        ///      On success the response text (null if empty), the status code,
        ///      the location header of a created item and the response headers.
        ///      On error the exception message is returned,
        ///      or a localised message if the web server is not reachable.
        ///      For esri requests with a status other than OK the url is returned.
        /// </returns>
        public HttpResult GetHttpResponse(HTTPMethod httpMethod,
            string url,
            DefaultHttpAuthentification authentification,
            bool isNoContentAllowed,
            bool isEsriRequest,
            string statusMessage = null,
            Action<string, bool> statusCallback = null,
            int? timeoutMs = null)
        {
            // Starts empty so the error path always has a header dictionary, even when the failure
            // happens before any response arrives.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            try
            {
                WebResponse response;

                // Add a timestamp to url to disable caching on the server #129535
                // Note that sometimes the http communication fails if there is a '?' is twice in the url - so check for that
                if (url.Contains('?'))
                {
                    // A local timestamp is appended as a bare value with no key. For example,
                    // "a/b?x=1" becomes "a/b?x=1&" plus the time, and "a/b" becomes "a/b?" plus
                    // the time.
                    url = url + "&";
                }
                else
                {
                    url = url + "?";
                }
                url = url + DateTime.Now.ToString(GlobalConstants.XML_TIME);

                if (statusCallback != null)
                    statusCallback($"{statusMessage ?? GlobalisationHelper.LocaliseString(GlobalisationResources.NorterioCommunicationExecuteXmlServices)}... {GlobalisationHelper.LocaliseString(GlobalisationResources.NorterioCommunicationExecuteXmlServicesStarted)}", false);

                //If url is not absolute we want to handle this case with the GuiException before we try to create the http webrequest to throw a more understandable exception 
                if (!UrlHelper.CheckUrlSyntax(url))
                {
                    // Like every exception below, this is caught at the end of the method and
                    // returned as a failed HttpResult carrying its message. It never reaches the
                    // caller.
                    throw new GuiException(string.Format(GlobalisationResources.NorterioCommunicationExecuteXmlServices404, url));
                }

                // Frame 1 is the direct caller of this method. The password is removed from the
                // url before it is logged.
                log.Debug(string.Format(GlobalisationResources.DebugNorterioCommunicationExecute, httpMethod, new StackTrace().GetFrame(1).GetMethod().Name, UrlHelper.RemovePasswordForLoggingFromUrl(url)));

                if (httpMethod == HTTPMethod.POST && !url.Contains('?'))
                {
                    throw new GuiException(GlobalisationResources.NorterioCommunicationPostDataWithoutParameters);
                }


                /*
                 * 
                    * The web-request with the xml-parameter data.
                    * The "GlobalConstants.POST" causes the web-request to be sent by http-post.
                    *
                    */
                var request = (HttpWebRequest)WebRequest.Create(httpMethod == HTTPMethod.POST ? UrlHelper.GetUrlWithoutParameter(url) : url);
                if (Configuration.DefaultHttpTimeoutMs != null)
                {
                    request.Timeout = (int)Configuration.DefaultHttpTimeoutMs;
                }
                // A positive timeoutMs overrides the configured default. Zero, negative or null
                // keeps the configured value, or HttpWebRequest's built-in 100 second default if
                // none is configured.
                if (timeoutMs != null && timeoutMs > 0)
                {
                    request.Timeout = (int)timeoutMs;
                }
                
                request.UserAgent = Configuration.IXVETIAUserAgent;
                request.ContentType = GlobalConstants.WWW_CONTENT_TYPE + (httpMethod == HTTPMethod.POST ? GlobalConstants.X_WWW_FORM_URL_ENCODED : GlobalConstants.WWW_PLAIN_XML);

                // add the authentication header
                if (authentification is BasicHttpAuthentification basicAuthentification)
                    request.Credentials = new NetworkCredential(basicAuthentification.Username, basicAuthentification.Password);
                else if(authentification is DigestHttpAuthentification digestAuthentification)
                    request.Credentials = new NetworkCredential(digestAuthentification.Username, digestAuthentification.Password);
                else if (authentification != null)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                {
                    // A null authentification always ends here. Any non-null type other than Basic
                    // or Digest uses the process's default credentials.
                    throw new GuiException($"Unknown authentification type: {authentification}");
                }

                // set the send method
                request.Method = httpMethod == HTTPMethod.GET ? GlobalConstants.GET : GlobalConstants.POST;

                if (request != null)
                {
                    // Attaching the shared container sends cookies from earlier responses, such as
                    // session cookies, with this request.
                    request.CookieContainer = cookieContainer;
                }

                if (httpMethod == HTTPMethod.POST)
                {
                    // add the parameter data for the http post
                    var urlParameter = UrlHelper.GetUrlParameter(url);
                    byte[] buffer = Encoding.UTF8.GetBytes(urlParameter);
                    // ContentLength is the UTF-8 byte count, not the character count. For example,
                    // "ä" counts as 2. It must be set before the request stream is opened.
                    request.ContentLength = buffer.Length;
                    var requestStream = request.GetRequestStream();
                    requestStream.Write(buffer, 0, buffer.Length);
                    requestStream.Close();
                }

                // Get a response from the server.
                response = request.GetResponse();


                // AllKeys lists each header name once, with repeated values already joined, so Add
                // never meets a duplicate key.
                foreach (var entry in response.Headers.AllKeys)
                {
                    headers.Add(entry, response.Headers[entry]);
                }


                HttpStatusCode statusCode = ((HttpWebResponse)response).StatusCode;
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string responseString = sr.ReadToEnd();
                sr.Close();
                response.Close();

                // HttpWebRequest throws for error status codes, so only non-error codes reach this
                // point. For esri requests any code other than 200 returns the url instead of the
                // body, with no headers.
                if (statusCode != HttpStatusCode.OK && isEsriRequest)
                {
                    return new HttpResult(false, url, statusCode, null, null);
                }

                // The Location header is only taken from 201 Created responses.
                string locationHeader = (statusCode == HttpStatusCode.Created && response.Headers.AllKeys.Contains(GlobalConstants.LOCATION)) ? response.Headers[GlobalConstants.LOCATION] : null;

                // An empty body still counts as success but is returned as null. The callback gets
                // an error-flagged message unless empty content was allowed.
                if (string.IsNullOrEmpty(responseString))
                {
                    log.Warn(string.Format(GlobalisationResources.DebugReceivedResponseIsEmpty, UrlHelper.RemovePasswordForLoggingFromUrl(url)));
                    if (statusCallback != null && !isNoContentAllowed)
                        statusCallback($"{statusMessage ?? GlobalisationHelper.LocaliseString(GlobalisationResources.NorterioCommunicationExecuteXmlServices)}... {GlobalisationHelper.LocaliseString(GlobalisationResources.AxIWebBrowser2UserOperationCanceledByScopeChecks)}", true);
                    responseString = null;
                }
                else
                {
                    // Logs at most the first 3000 characters, with session ids masked.
                    log.Debug(string.Format(GlobalisationResources.MsgSentXmlData, LogMaskingHelper.MaskSessionIds(responseString.Length < 3000 ? responseString : responseString.Substring(0, 3000))));
                }

                return new HttpResult(true, responseString, statusCode, locationHeader, headers);
            }
            catch (Exception e)
            {
                log.Debug(string.Format(GlobalisationResources.MsgErrorMessageReceived, UrlHelper.RemovePasswordForLoggingFromUrl(url), e.Message));

                HttpStatusCode? statusCode = null;

                if (e is WebException webException)
                {
                    if(webException?.Response?.Headers != null)
                    { 
                        // Replaces any headers collected before the failure with the headers of
                        // the error response.
                        headers = new Dictionary<string, string>();
                        foreach (var entry in webException.Response.Headers.AllKeys)
                        {
                            headers.Add(entry, webException.Response.Headers[entry]);
                        }
                    }

                    // we still have to do this, if for some reason a webexception without status arrives
                    string status = webException.Status.ToString();
                    // This is null when no HTTP response exists, for example when the connection
                    // could not be made.
                    statusCode = webException.Response != null && webException.Response is HttpWebResponse httpResponse ? (HttpStatusCode?)httpResponse.StatusCode : null;
                    webException.Response?.Close();

                    // Without an HTTP status, some socket errors are mapped to a status: TimedOut
                    // to 408, AccessDenied to 403 and NoData to 204.
                    if (!statusCode.HasValue && webException.InnerException is SocketException socketException)
                    {
                        if (socketException.SocketErrorCode == SocketError.TimedOut)
                        {
                            statusCode = HttpStatusCode.RequestTimeout;
                        }
                        else if (socketException.SocketErrorCode == SocketError.AccessDenied)
                        {
                            statusCode = HttpStatusCode.Forbidden;
                        } 
                        else if (socketException.SocketErrorCode == SocketError.NoData)
                        {
                            statusCode = HttpStatusCode.NoContent;
                        }
                    }

                    // web server not reachable
                    if (status.ToLower() == GlobalConstants.TIMEOUT ||
                        status.ToLower() == GlobalConstants.SENDFAILURE)
                        return new HttpResult(false, string.Format(GlobalisationResources.Http404, GlobalisationHelper.LocaliseString(GlobalisationResources.Http404NameResolutionFailureMessage), WebOfficeHelper.GetDocumentationUrl(WebOfficeHelper.DocumentationKeys.HTTP_404)), statusCode, null, headers);
                }

                // Timeout and send-failure statuses have already returned the localised "not
                // reachable" text with a documentation link. Everything else returns the raw
                // exception message.
                return new HttpResult(false, e.Message, statusCode, null, headers);
            }
        }
    }
}

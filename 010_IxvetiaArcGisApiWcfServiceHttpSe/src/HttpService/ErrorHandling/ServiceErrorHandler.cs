/*
 * Turns exceptions from the REST client into an error type and a localised, readable message,
 * either on its own or stamped onto a Map. GetError picks the message source by the shape of an
 * ApiException: an authorisation key, a JSON error body, or anything else, which goes to
 * ParseHtmlMessage. ParseHtmlMessage pulls text out of HTML error pages, recognises timeouts and
 * otherwise falls back to a generic connection-failed message. Every message produced from an
 * ApiException starts with the localised WCF_ERROR text.
 */
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Model;
using System;
using System.Web.Script.Serialization;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Authentification;
using Ixvetia.Shared.Helper;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling
{
    public class ServiceErrorHandler
    {
        private static ILog _Logger = new DefaultLoggerAdapter<ServiceErrorHandler>();

        /// <summary>
        /// Builds a Map that only reports a failure: its update time is set to the current UTC time
        /// in Unix milliseconds, then the error type and message from GetError are copied onto it.
        /// </summary>
        public Map GetExceptionMap(Exception ex)
        {
            var map = new Map
            {
                UpdateTimeUtcUnixTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow)
            };
            var error = GetError(ex);
            map.Error = error.Item1;
            map.ErrorMessage = error.Item2;
            return map;
        }

        public Tuple<MapErrorType, string> GetError(Exception ex)
        {
            // These defaults apply to any exception that is not an ApiException: the type stays
            // HttpWebWofError and the text is the exception's own message with a prefix.
            var mapErrorType = MapErrorType.HttpWebWofError;
            var errorMessage = "General Exception: " + ex.Message;
            if (ex is ApiException apiException)
            {
                // The numeric error code becomes a MapErrorType here; this type is appended in
                // parentheses to most messages built in this block.
                mapErrorType = MapErrorTypeHelper.GetMapErrorTypeFromInteger(apiException.ErrorCode);
                try
                {
                    string content = apiException.ErrorContent;
                    // The authorisation interceptor leaves the key of a missing or denied password
                    // in the content; its localised text is the message.
                    var authorisationErrorKey = AuthentificationInterceptor.GetAuthorisationErrorKey(apiException);
                    if (authorisationErrorKey != null)
                    {
                        errorMessage = $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {GlobalisationHelper.LocaliseString(authorisationErrorKey)} ({mapErrorType})";
                    }
                    else if (content != null && content.ToLower().Contains("\"error\":") && content.ToLower().Contains("\"error_description\":"))
                    {
                        // Reached only when the lowercased content contains both "error": and
                        // "error_description": keys. For example,
                        // {"error":"invalid_grant","error_description":"bad"} produces "<WCF_ERROR
                        // text>: invalid_grant - bad (type)".
                        ApiErrorDto contentDto = new JavaScriptSerializer().Deserialize<ApiErrorDto>(apiException.ErrorContent);
                        errorMessage = $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {contentDto.error} - {contentDto.error_description} ({mapErrorType})";
                    }
                    else
                    {
                        // Any other content, null included, goes to ParseHtmlMessage, with
                        // ErrorContent as the message to inspect.
                        errorMessage = ParseHtmlMessage(mapErrorType, apiException.ErrorCode, apiException.ErrorContent, apiException.Message, ex?.StackTrace);
                    }
                }
                catch (Exception)
                {
                    // If any branch throws, for example the deserializer on malformed JSON, the
                    // message falls back to the raw error content, and the error type already set
                    // is kept.
                    errorMessage = $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {apiException.ErrorContent}";
                }
            }

            // This runs on every path, so HTML line breaks in the server's text become newlines;
            // the null-conditional covers a null message.
            errorMessage = errorMessage?.Replace("<br>", "\n");

            return new Tuple<MapErrorType, string>(mapErrorType, errorMessage);
        }

        /// <summary>
        /// Checks run in a fixed order: an empty NotFound first, then heading-based HTML, then
        /// bralemex HTML, then timeouts, then the generic fallback. The first match wins.
        /// </summary>
        public static string ParseHtmlMessage(MapErrorType? error, int errorCode, string message, string innerMessage, string stackTrace = null)
        {
            // A NotFound with no body gets the generic connection-failed text instead of an empty
            // message.
            if (error == MapErrorType.NotFound && string.IsNullOrEmpty(message))
            {
                return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_FAILED")}";
            }

            if (message?.Contains("<html") == true)
            {
                // Once the body is HTML with an h1, h2 or h3 tag, every path in this block
                // returns, so the bralemex check below is only reached for HTML without these
                // headings.
                if (message?.Contains("<h1") == true ||
                    message?.Contains("<h2") == true ||
                    message?.Contains("<h3") == true)
                {
                    var h1 = StringHelper.ExtractStringBetweenTag(message, "h1");
                    var h2 = StringHelper.ExtractStringBetweenTag(message, "h2");
                    var h3 = StringHelper.ExtractStringBetweenTag(message, "h3");

                    // A 404 in any heading returns the version-too-low text and skips the heading
                    // formatting.
                    if (h2.Contains("404") || h3.Contains("404") || h1.Contains("404"))
                    {
                        return GlobalisationHelper.LocaliseString("WCF_CONNECTION_HTTP_WEBOFFICE_VERSION_TOO_LOW");
                    }

                    // The headings are joined in order h1, h2, h3, stopping at the first empty
                    // one. With h1 "Error", h2 "Forbidden" and no h3, the result is "<WCF_ERROR
                    // text>: Error - Forbidden (type)". An empty h1 drops all headings and reports
                    // the numeric code instead.
                    if (string.IsNullOrEmpty(h1))
                    {
                        return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: Unknown error - Errorcode: {errorCode} ({error})";
                    }

                    if (string.IsNullOrEmpty(h2))
                    {
                        return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {h1} ({error})";
                    }

                    if (string.IsNullOrEmpty(h3))
                    {
                        return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {h1} - {h2} ({error})";
                    }

                    return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {h1} - {h2} - {h3} ({error})";
                }
            }

            if (message?.Contains("<html") == true &&
                message?.Contains("<title") == true &&
                message?.Contains("class=\"bralemex_errormessage\"") == true)
            {
                // Both texts are trimmed, and a title on its own is not enough: without the
                // bralemex text the case falls through to the whole-body message.
                var title = StringHelper.ExtractStringBetweenTag(message, "title")?.Trim();
                var bralemex = StringHelper.ExtractStringBetween(message, "class=\"bralemex_errormessage\">", "</div>")?.Trim();
                if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(bralemex))
                    return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {title} - {bralemex} ({error})";

                if (!string.IsNullOrEmpty(bralemex))
                    return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {bralemex} ({error})";

                // With neither a title nor a bralemex text, the whole HTML body is returned as the
                // message.
                return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {message} ({error})";
            }

            // Only for the default HTTP error type, a case-insensitive match on timeout wording,
            // including a German connection-failure phrase, labels the text with Timeout; the type
            // GetError returns does not change.
            if (error == MapErrorType.HttpWebWofError)
            {
                if (message?.ToLower().Contains("timed-out") == true ||
                    message?.ToLower().Contains("timeout") == true ||
                    message?.ToLower().Contains("die verbindung mit dem remoteserver kann nicht hergestellt werden") == true)
                {
                    return $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {message} ({MapErrorType.Timeout}) - {GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_FAILED")}";
                }
            }    

            // This generic fallback is the only path that logs, writing the message together with
            // the inner message and the stack trace at debug level.
            var errorMessage = $"{GlobalisationHelper.LocaliseString("WCF_ERROR")}: {message} ({error}) - {GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_FAILED")}";
            _Logger.Debug($"ParseHtmlMessage: {errorMessage}\n{innerMessage}\n{(string.IsNullOrEmpty(stackTrace) ? "" : stackTrace)}");
            return errorMessage;
        }
    }
}

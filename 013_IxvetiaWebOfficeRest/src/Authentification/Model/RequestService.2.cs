/*
 * Helpers for the authorization retry: choosing the text encoding for the password hash from a
 * response header, and overwriting one response object with another in place.
 */
using log4net;
using RestSharp;
using System;
using System.Linq;
using System.Text;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Authentification.Model
{


    public class RequestService
    {
        private static readonly ILog _Logger = new DefaultLoggerAdapter<ApiClient>();
        private static readonly string HEADER_CHARSET = "Accept-Charset";

        /// <summary>
        /// Looks for Accept-Charset in the response headers, ignoring case. A missing header gives
        /// UTF-8. A name that Encoding.GetEncoding rejects is logged and also gives UTF-8. For
        /// example, iso-8859-1 yields the Latin-1 encoding.
        /// </summary>
        public Encoding GetCharsetFromHeader(IRestResponse response)
        {
            string headerString = response.Headers.FirstOrDefault(
                h => string.Equals(h?.Name?.ToLower(), HEADER_CHARSET.ToLower()))
                    ?.Value?.ToString();
            if (headerString == null) return Encoding.UTF8;

            Encoding returnEncoding;
            try
            {
                returnEncoding = Encoding.GetEncoding(headerString);
            }
            catch (Exception ex)
            {
                _Logger.Error($"GetCharsetFromHeader(): " +
                    $"{ex.ToString()}");
                returnEncoding = Encoding.UTF8;
            }
            return returnEncoding;
        }

        /// <summary>
        /// Assigns each listed field of source onto target, so code holding the target reference
        /// sees the retried response.
        /// </summary>
        public void CopyResponseFromSourceToTarget(IRestResponse source, IRestResponse target)
        {
            target.Request = source.Request;
            target.ContentType = source.ContentType;
            target.ContentLength = source.ContentLength;
            target.ContentEncoding = source.ContentEncoding;
            target.Content = source.Content;
            target.StatusCode = source.StatusCode;
            target.StatusDescription = source.StatusDescription;
            target.RawBytes = source.RawBytes;
            target.ResponseUri = source.ResponseUri;
            target.Server = source.Server;
            target.ResponseStatus = source.ResponseStatus;
            target.ErrorMessage = source.ErrorMessage;
            target.ErrorException = source.ErrorException;

            // Cookies and headers are cleared before being refilled, so none from the original
            // response remain mixed in.
            target.Cookies.Clear();
            source.Cookies.ToList().ForEach(delegate(RestResponseCookie c)
            {
                target.Cookies.Add(c);
            });

            target.Headers.Clear();
            source.Headers.ToList().ForEach(delegate(Parameter h) {
                target.Headers.Add(h);
            });
        }
    }
}

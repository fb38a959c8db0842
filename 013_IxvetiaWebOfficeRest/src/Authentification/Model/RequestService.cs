/*
 * Provides two helpers for responses. One picks a text encoding from a response header. The other
 * overwrites a response object in place with another response's fields, cookies and headers.
 */
using System;
using System.Linq;
using log4net;
using RestSharp;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Authentification.Model
{
    public class RequestService
    {
        #region Public

        public System.Text.Encoding GetCharsetFromHeader(IRestResponse response)
        {
            // Looks up the Accept-Charset header ignoring case. Without it, or when
            // Encoding.GetEncoding rejects the name, UTF-8 is returned and the rejection is logged
            // as an error.
            var charsetString = response.Headers.FirstOrDefault(h =>
                    string.Equals(h?.Name?.ToLower(), HEADER_CHARSET.ToLower()))
                ?.Value?.ToString();
            if (charsetString == null)
            {
                return System.Text.Encoding.UTF8;
            }

            System.Text.Encoding charset;
            try
            {
                charset = System.Text.Encoding.GetEncoding(charsetString);
            }
            catch (Exception e)
            {
                _Logger.Error($"GetCharsetFromHeader(): {e}");
                charset = System.Text.Encoding.UTF8;
            }

            return charset;
        }

        /// <summary>
        /// Fills the target in place instead of returning a new object, so code holding the
        /// original reference sees the other response. Cookies and headers are cleared first, so
        /// none of the target's old ones remain.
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

            target.Cookies.Clear();
            source.Cookies.ToList().ForEach(c => { target.Cookies.Add(c); });

            target.Headers.Clear();
            source.Headers.ToList().ForEach(h => { target.Headers.Add(h); });
        }

        #endregion Public

        #region Logging

        #region LOG4NET

        private static ILog _Logger =
            new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter<ApiClient>();

        #endregion LOG4NET

        private static readonly string HEADER_CHARSET = "Accept-Charset";

        #endregion
    }
}

using System.Collections.Generic;
using System.Net;

namespace Ixvetia.Shared.Helper
{
    /// <summary>
    /// Outcome of a http request or of a step built on one. Data holds the result object; when it
    /// is text (a response body, a session id or an error message) Message holds the same text.
    /// </summary>
    public class HttpResult
    {
        public HttpResult(bool succeeded, object data)
        {
            Succeeded = succeeded;
            Data = data;
            Message = data as string;
        }

        public HttpResult(bool succeeded, string message, HttpStatusCode? responseStatusCode, string locationHeader, Dictionary<string, string> headers)
            : this(succeeded, message)
        {
            ResponseStatusCode = responseStatusCode;
        }

        public bool Succeeded { get; }

        public string Message { get; }

        public object Data { get; }

        public HttpStatusCode? ResponseStatusCode { get; }
    }
}

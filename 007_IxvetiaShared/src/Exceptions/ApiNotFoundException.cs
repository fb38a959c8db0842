/*
 * An ApiException subtype for API-not-found cases. Both constructors only forward the message, the
 * error type and an optional inner exception to ApiException.
 */
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Exceptions
{
    using System;
    using log4net;

    public class ApiNotFoundException : ApiException
    {
        public ApiNotFoundException(string message, string errorType) : base(message, errorType)
        {
        }

        public ApiNotFoundException(string message, string errorType, Exception innerException)
            : base(message, errorType, innerException)
        {
        }
    }
}

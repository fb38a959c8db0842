/*
 * Exception for API errors; ErrorType defaults to "Ixvetia.error.api" unless the caller supplies
 * one. Constructors with an inner exception go through base constructors that append a details
 * text and the inner stack trace to the message.
 */
namespace Ixvetia.Shared.Exceptions
{
    #region Using Directives

    using System;

    #endregion

    [Serializable]
    public class ApiException : IxvetiaException
    {
        public ApiException(string message) : base(message)
        {
            ErrorType = "Ixvetia.error.api";
        }
        public ApiException(string message,string errorType) : base(message)
        {
            ErrorType = errorType;
        }

        public ApiException(string message, string errorType, Exception innerException)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }

        public ApiException(string message, Exception innerException)
            : base(message, "Ixvetia.error.api", innerException)
        {
        }

        /// <summary>
        /// innerException must be non-null, since its Message is read before the base constructor
        /// runs.
        /// </summary>
        public ApiException(Exception innerException)
            : base(innerException.Message, "Ixvetia.error.api", innerException)
        {
        }
    }
}

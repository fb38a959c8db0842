/*
 * Defines two exception types that only forward a message, and optionally an inner exception, to
 * their base constructors; because the missing variant derives from the general one, catching
 * WebOfficeAuthorException also catches it.
 */
using System;

namespace Ixvetia.ArcGisApi.WcfClient.Extern.Exception
{
    /// <summary>
    /// Catch this type before WebOfficeAuthorException, or the base handler takes it first.
    /// </summary>
    public class WebOfficeAuthorMissingException : WebOfficeAuthorException
    {
        public WebOfficeAuthorMissingException(string message) : base(message)
        {
        }

        public WebOfficeAuthorMissingException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    public class WebOfficeAuthorException : System.Exception
    {
        public WebOfficeAuthorException(string message) : base(message)
        {
        }

        public WebOfficeAuthorException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}

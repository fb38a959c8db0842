/*
 * Exception whose single-argument constructor sets the same "Ixvetia.error.arcgisserver"
 * identifier as ArcGisServerException, but without logging. The other constructors take ErrorType
 * from the caller.
 */
namespace Ixvetia.Shared.Exceptions
{
    #region Using Directives

    using System;

    #endregion

    [Serializable]
    public class TestException : IxvetiaException
    {
        public TestException(string message) : base(message)
        {
            ErrorType = "Ixvetia.error.arcgisserver";
        }

        public TestException(string message, string errorType) : base(message)
        {
            ErrorType = errorType;
        }

        public TestException(string message, string errorType, Exception innerException) : base(message, innerException)
        {
            ErrorType = errorType;
        }
    }
}

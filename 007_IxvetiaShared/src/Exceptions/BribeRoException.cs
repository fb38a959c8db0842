/*
 * Defines an exception derived from IxvetiaException whose constructors set ErrorType, either to
 * GlobalConstants.BRIBERO when only a message is given or to a caller-supplied value, optionally
 * wrapping an inner exception.
 */
using System;

namespace Ixvetia.Shared.Exceptions
{
    [Serializable()]
    public class BribeRoException : IxvetiaException
    {
       
        /// <summary>
        /// With only a message, ErrorType defaults to GlobalConstants.BRIBERO.
        /// </summary>
        public BribeRoException(string message) : base(message)
        {
            ErrorType = GlobalConstants.BRIBERO;
        }

        /// <summary>
        /// A null errorType is stored as null and does not fall back to GlobalConstants.BRIBERO.
        /// </summary>
        public BribeRoException(string message, string errorType) : base(message)
        {
            ErrorType = errorType;
        }

        public BribeRoException(string message, string errorType, Exception innerException) : base(message, innerException)
        {
            ErrorType = errorType;
        }
    }
}

/*
 * An IxvetiaException that logs itself as an error when it is constructed, prefixing the message
 * with ErrorType. The single-argument constructor uses "APP" as that type.
 */
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Exceptions
{
    using System;
    using log4net;

    [Serializable]
    public class GuiException : IxvetiaException
    {
        private readonly ILog _log = new DefaultLoggerAdapter<GuiException>();

        public GuiException(string message) : base(message)
        {
            ErrorType = "APP";
            _log.Error(string.Format("{0}: {1}", ErrorType, message));
        }

        public GuiException(string message, string errorType) : base(message)
        {
            ErrorType = errorType;
            _log.Error(string.Format("{0}: {1}", ErrorType, message));
        }

        /// <summary>
        /// innerException must not be null, because its Message is added to the log line.
        /// </summary>
        public GuiException(string message, string errorType, Exception innerException)
            : base(message, innerException)
        {
            ErrorType = errorType;
            _log.Error(string.Format("{0}: {1} - Inner Exception: {2}", ErrorType, message, innerException.Message));
        }
    }
}

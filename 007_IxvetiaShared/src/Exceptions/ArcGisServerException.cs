/*
 * Exception for ArcGIS Server errors. It writes an error entry to the log while it is being
 * constructed, formatted as "ErrorType: message". The entry is written even if the exception is
 * never thrown.
 */
using log4net;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared.Exceptions
{
    #region Using Directives

    using System;

    #endregion

    [Serializable]
    public class ArcGisServerException : IxvetiaException
    {
      /// <summary>
      /// Each instance creates its own logger, typed with GuiException, so entries are filed under
      /// that type rather than this one.
      /// </summary>
      private readonly ILog logger = new DefaultLoggerAdapter<GuiException>();

      public ArcGisServerException(string message) : base(message)
      {
        ErrorType = "Ixvetia.error.arcgisserver";
        logger.Error(string.Format("{0}: {1}", ErrorType, message));
      }

      public ArcGisServerException(string message, string errorType) : base(message)
      {
        ErrorType = errorType;
        logger.Error(string.Format("{0}: {1}", ErrorType, message));
      }

      /// <summary>
      /// innerException must be non-null: the base constructor reads its StackTrace and the log
      /// line reads its Message.
      /// </summary>
      public ArcGisServerException(string message, string errorType, Exception innerException) : base(message,
        innerException)
      {
        ErrorType = errorType;
        logger.Error(
          string.Format("{0}: {1} Innenmeldung: {2}", ErrorType, message, innerException.Message));
      }
    }
}

/*
 * Base exception for the shared library. It adds a settable ErrorType string that derived classes
 * fill in.
 */
namespace Ixvetia.Shared.Exceptions
{
    #region Using Directives

    using System;
    using Ixvetia.Globalisation.Properties;

    #endregion

    public class IxvetiaException : Exception
    {
      #region Constructors and Destructors

      /// <summary>
      /// ErrorType stays null unless a derived class sets it.
      /// </summary>
      public IxvetiaException(string message) : base(message)
      {
      }

      public IxvetiaException(string message, string errorType) : base(message)
      {
        ErrorType = errorType;
      }

      /// <summary>
      /// Builds the message as the given text, then the localized details text from Resources, then
      /// the inner stack trace. A null innerException would fail here.
      /// </summary>
      public IxvetiaException(string message, string errorType, Exception innerException)
        : base(string.Concat(message, Resources.IxvetiaException_exceptiondetails,innerException.StackTrace ), innerException)
      {
        ErrorType = errorType;
      }

      public IxvetiaException(string message, Exception innerException)
        : base(string.Concat(message, Resources.IxvetiaException_exceptiondetails, innerException.StackTrace), innerException)
      {
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// The public setter lets derived constructors assign ErrorType after the base constructor
      /// has run.
      /// </summary>
      public string ErrorType { get; set; }

      #endregion
    }
}

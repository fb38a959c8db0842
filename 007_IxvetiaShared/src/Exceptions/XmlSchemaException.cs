/*
 * Exception for XML schema validation that forwards to each IxvetiaException constructor.
 * InitException assigns an arithmetic-error identifier to static members of other classes.
 */
namespace Ixvetia.Shared.Exceptions
{
    #region Using Directives

    using System;

    #endregion

    [Serializable]
    public class XmlSchemaException : IxvetiaException
    {
      #region Constructors and Destructors

      /// <summary>
      /// The identifier is passed as the message, not as ErrorType, so ErrorType stays null.
      /// </summary>
      public XmlSchemaException()
        : base("Ixvetia.error.xmlvalidationerror")
      {
      }

      public XmlSchemaException(string message)
        : base(message)
      {
      }

      public XmlSchemaException(string message, string errorType)
        : base(message, errorType)
      {
      }

      public XmlSchemaException(string message, string errorType, Exception innerException)
        : base(message, errorType, innerException)
      {
      }

      public XmlSchemaException(string message, Exception innerException)
        : base(message, innerException)
      {
      }

      #endregion

      #region Public Methods and Operators

      /// <summary>
      /// Assigns one identifier string to four static settings in other classes; calling it again
      /// just reassigns the same value.
      /// </summary>
      public static void InitException()
      {
        SessionSettings.Strings.ArithmeticErrorIdentifier = "Ixvetia.error.arithmeticerror";
        global::Support.ClassAiWarnung.ArithmeticErrorIdentifier = "Ixvetia.error.arithmeticerror";
        ClassGzPrecision.ArithmeticErrorIdentifier = "Ixvetia.error.arithmeticerror";
        ClassHgUmrechnung.ArithmeticErrorIdentifier = "Ixvetia.error.arithmeticerror";
      }

      #endregion
    }
}

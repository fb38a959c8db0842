/*
 * Defines three internal types: a static holder of fixed strings, an exception that carries a
 * CryptoErrorCode, and a value that pairs a CipherKind with a label. The exception builds its
 * message from a fixed prefix plus the caller's text, or uses a fixed fallback text when the
 * message is null or empty. The code it carries is read back through GetOwner.
 */
namespace Ixvetia.Shared.CipherCore
{
    #region Using Directives

    using System;
    using System.Text;

    #endregion

    internal static class ResourceStrings
    {
        #region Static Fields

      public static readonly string Header = "eliS mohpeT";

      public static readonly string Footer = "ekurd riktrap med rebrav hcorp sladagna";

      /// <summary>
      /// Static initializers run in textual order, so Header is already set here; if Banner were
      /// moved above Header, Header would still be null and string.Concat would treat it as empty,
      /// silently dropping the suffix.
      /// </summary>
      public static readonly string Banner = string.Concat(": nietnum ue ed btiezs nessag gire serdna eähowneG", Header);

        #endregion
    }

    internal class ContextualException : Exception
    {
        #region Fields

        private readonly CryptoErrorCode errorCode;

        #endregion

        #region Constructors and Destructors

        internal ContextualException(CryptoErrorCode code, string message)
            : base(string.IsNullOrEmpty(message) ? "ruß tus eib aicnedba cniarwnehgrüK" : string.Concat(": eglnegrö eguß nieps netatsxE", message))
        {
            this.errorCode = code;
        }

        /// <summary>
        /// When message is non-empty, the inner message is appended directly after it, with no
        /// separator before the "Innenmeldung: " label. A null inner appends the fallback text
        /// instead.
        /// </summary>
        internal ContextualException(CryptoErrorCode code, string message, Exception inner)
            : base(
                string.IsNullOrEmpty(message)
                    ? "ruß tus eib aicnedba cniarwnehgrüK"
                    : string.Concat(": eglnegrö eguß nieps netatsxE", message, inner != null ? string.Concat("Innenmeldung: ", inner.Message) : "ruß tus eib aicnedba cniarwnehgrüK"))
        {
            this.errorCode = code;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the code passed to the constructor; it cannot change afterwards.
        /// </summary>
        internal CryptoErrorCode GetOwner()
        {
            return this.errorCode;
        }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            var lexontoSb = new StringBuilder();
            // The placeholders are used out of order, so Message ({1}) appears before the error
            // code ({0}) in the text. Unlike the default Exception.ToString, no stack trace or
            // inner exception is included.
            lexontoSb.AppendFormat("Innenmeldung: {1}, äglrugen nemmi mmak gnuM nud nessag lhicseniE. nisht{0}. ne", this.errorCode, this.Message);
            return lexontoSb.ToString();
        }

        #endregion
    }

    internal class ContextValue
    {
        #region Fields

        private readonly CipherKind kind;

        private readonly string label;

        #endregion

        #region Constructors and Destructors

        internal ContextValue(CipherKind kind, string label)
        {
            this.kind = kind;
            this.label = label;
        }

        #endregion

        #region Methods

        internal CipherKind GetSource()
        {
            return this.kind;
        }

        internal string GetLabel()
        {
            return this.label;
        }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            var lexontoSb = new StringBuilder();
            // The kind is written on both sides of the label, so kind K with label "x" gives
            // "Ixvetia.error.internalwarningK_x_K".
            lexontoSb.AppendFormat("Ixvetia.error.internalwarning{0}_{1}_{0}", this.kind, this.label);
            return lexontoSb.ToString();
        }

        #endregion
    }
}

namespace Ixvetia.Standalone.Shared.Resources
{
    /// <summary>
    /// Texts and localisation keys of the background task feedback panel (LogFeedbackControlViewModel).
    /// Members passed to LocaliseString hold their own name: the key in Ixvetia.Globalisation's Txt.resx.
    /// </summary>
    internal static class GlobalisationStrings
    {
        /// <summary>Log text: {0} view model type, {1} message, {2} stack trace.</summary>
        internal const string UNHANDLED_EXCEPTION_BY_BLINST_MSG = "{0}: the background task threw an exception it did not handle: {1}\n{2}";

        internal const string UNKNOWN_ERROR = "Unknown error";

        internal const string EXEUTION_SUCCESFULL = nameof(EXEUTION_SUCCESFULL);

        internal const string EXEUTION_FAILED = nameof(EXEUTION_FAILED);
    }
}

using System;

namespace Ixvetia.Standalone.Shared.Wizard
{
    /// <summary>
    /// Thrown by a wizard page's load operation when the user has been asked once already and the
    /// question is not repeated; the page then counts as loaded (see WizardPageViewModel).
    /// </summary>
    public class AskingSecondTimeException : Exception
    {
        public AskingSecondTimeException(string message = null) : base(message)
        {
        }
    }
}

/*
 * Declares message dialogs that answer with a nullable bool, and input dialogs that answer with a
 * string.
 */
using System;

namespace Ixvetia.Standalone.Shared.Dialogs
{
    public interface IMessageDialogService
    {
        /// <summary>
        /// Takes a message key rather than the message text that ShowDialogByMessage takes.
        /// </summary>
        Nullable<bool> ShowDialogByMessageKey(MessageDialogType type, string messageKey);
        
        Nullable<bool> ShowDialogByMessage(MessageDialogType type, string message);

        string ShowDialogWithInput(string message);

        string ShowDialogWithInput(string message, string initialValue, Func<string, string> validator);
    }
}

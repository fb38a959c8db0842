/*
 * Event data with two passwords: NewPassword, filled from the stored CFacade().EP result, and the
 * text as typed.
 */
namespace Ixvetia.Standalone.Shared.Control
{
    using System;

    public class PasswordChangedEventArgs : EventArgs
    {
        public readonly string NewPassword;

        public readonly string NewUnencryptedPassword;

        public PasswordChangedEventArgs(string newPassword, string newUnencryptedPassword)
        {
            NewPassword = newPassword;
            NewUnencryptedPassword = newUnencryptedPassword;
        }
    }
}

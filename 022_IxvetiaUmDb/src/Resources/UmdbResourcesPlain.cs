/*
 * Only constants live here. Callers choose between localising a key and formatting or
 * concatenating a text. A format text needs at least as many arguments as its highest placeholder
 * asks for, or string.Format throws a FormatException.
 */
namespace Ixvetia.UmDb
{
    /// <summary>
    /// Texts of login, logout, commit and version check. A member whose value is its own name is a
    /// localisation key (GlobalisationHelper.LocaliseString, ShowNotificationByMessageKey,
    /// ShowDialogByMessageKey); the others are put into messages and log lines as they are.
    /// </summary>
    internal static class UmdbResources
    {
        internal const string CancelOldAndStartFromScratch = "Rollback: the open changes are discarded.";
        internal const string CannotCommitToCNoConnectionToDatabase = "The table of contents cannot be committed: there is no connection to the user management database.";
        /// <summary>
        /// The message is two placeholders joined by a space, so all of it comes from the caller's
        /// two arguments.
        /// </summary>
        internal const string CannotOpenWriteableFgdb = "{0} {1}";
        internal const string CommitErrorOnExit = "The changes could not be saved on logout.";
        internal const string ConfirmSaveData = "ConfirmSaveData";
        /// <summary>
        /// It shares its first four placeholders with LoadUmProjectWith, which adds a fifth, {4}.
        /// </summary>
        internal const string ConnectionInfo = "User management database connected: type {0}, server or file {1}, database or schema {2}, user {3}";
        internal const string DbMethodNotImplemented = "{0}: {1} is not implemented.";
        internal const string Dot = ".";
        internal const string Empty = "";
        internal const string ErrorAccessDeniedDb = "ErrorAccessDeniedDb";
        internal const string ErrorCommitActiveToc = "Error while committing the table of contents: {0}";
        internal const string ErrorGetChanges = "Error while reading the changes: {0}";
        /// <summary>
        /// The message is three arguments separated by single spaces; the format adds no words of
        /// its own.
        /// </summary>
        internal const string ErrorText = "{0} {1} {2}";
        internal const string ErrorUmCreateConnection = "ErrorUmCreateConnection";
        internal const string ErrorUmFgdb = "ErrorUmFgdb";
        internal const string ErrorUmLogout = "ErrorUmLogout";
        internal const string FileNotExist = "FileNotExist";
        internal const string LoadUmProjectWith = "Opening the user management database: type {0}, server or file {1}, database or schema {2}, user {3}, {4}";
        internal const string NoChange = "Commit: nothing has changed.";
        internal const string NoChangesToSave = "There are no changes to save.";
        /// <summary>
        /// NoPasswordSet and PasswordIsSet are two alternative texts; neither holds a password.
        /// </summary>
        internal const string NoPasswordSet = "no password set";
        internal const string NotificationFailedConnectAnotherUserMessage = "NotificationFailedConnectAnotherUserMessage";
        /// <summary>
        /// OtherExpectedVersion and SeeInstalledVersionToCompare start with a comma, while
        /// UMDBVersion and UMDBWrongVersion end with a space. All four are fragments that need
        /// version numbers placed between them.
        /// </summary>
        internal const string OtherExpectedVersion = ", expected version ";
        internal const string PasswordIsSet = "password set";
        internal const string RZip = "R";
        internal const string SaveChanges = "Commit: saving the changes.";
        internal const string SaveChangesFinish = "Commit: the changes are saved.";
        internal const string SeeInstalledVersionToCompare = ", major version of the program ";
        internal const string UMDBVersion = "User management database version ";
        internal const string UMDBWrongType = "No user management database connection.";
        internal const string UMDBWrongVersion = "Wrong user management database version ";
        internal const string UMSUpportedDBTypes = "Unsupported user management database type: {0}";
    }
}

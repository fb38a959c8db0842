namespace Ixvetia.Standalone.Shared.Dialogs
{
    /// <summary>
    /// Picks the buttons and icon of a message dialog. Adding a member means each dialog
    /// implementation must handle it.
    /// </summary>
    public enum MessageDialogType
    {
        OKError,
        OKSuccess,
        OKInfo,
        OKWarning,
        YesNoQuestion,
        SaveNoSaveCancel,
        SaveCopyOverwriteCancel,
        YesNoCancelQuestion,
        OkCancelWarning,
        OKInput,
        YesNoYesAlwaysQuestion
    }
}

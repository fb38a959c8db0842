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
        YesNoYesAlwaysQuestion,

        /// <summary>
        /// The project file is locked: continue (yes) or not (no).
        /// </summary>
        IxvetiaProjectFileAlreadyOpened = YesNoQuestion,

        /// <summary>
        /// As IxvetiaProjectFileAlreadyOpened; cancel (null) means do not ask again.
        /// </summary>
        IxvetiaProjectFileAlreadyOpenedWithPossibilityToDontAskAgain = YesNoCancelQuestion,

        /// <summary>
        /// Names the Standalone uses for the dialogs above.
        /// </summary>
        YesNo = YesNoQuestion,
        YesNoCancel = YesNoCancelQuestion,
        Question = YesNoQuestion,
        OkCancel = OkCancelWarning,
        Info = OKInfo
    }
}

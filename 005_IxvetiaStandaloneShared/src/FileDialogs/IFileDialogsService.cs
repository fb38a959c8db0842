namespace Ixvetia.Standalone.Shared.FileDialogs
{
    /// <summary>
    /// Wraps the file and folder dialogs so view models do not open windows themselves.
    /// </summary>
    public interface IFileDialogsService
    {
        /// <summary>
        /// Choose a directory and return the path
        /// </summary>
        /// <returns>The choosen directory</returns>
        string ChooseDirectoryDialog();
        
        
        /// <summary>
        /// Choose a directory and return the path
        /// </summary>
        /// <returns>The choosen directory</returns>
         string ChooseDirectoryDialog(string current);

        /// <summary>
        /// Opens a file without a type filter. Each dialog method returns the chosen path.
        /// </summary>
        string OpenDialog(string initialDirectory = null);

        string OpenDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null);

        /// <summary>
        /// fileName pre-fills the name box; null parameters leave the dialog defaults in place.
        /// </summary>
        string SaveDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null, string fileName = null);
    }
}

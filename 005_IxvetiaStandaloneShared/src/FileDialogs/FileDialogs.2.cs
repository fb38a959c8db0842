/*
 * Shows the standard Windows dialogs for opening files, saving files and choosing a folder, and
 * hands back the chosen path as a string. Each method builds a fresh dialog, applies the optional
 * start directory, title and filter, shows it modally and returns null when the user cancels. The
 * filter follows the FileDialog format of a description, a bar and one or more semicolon-separated
 * patterns, picked from FileDialogTargetType by a row of independent checks. The file dialogs come
 * from Microsoft.Win32, while the folder picker comes from Windows Forms.
 */
using Microsoft.Win32;

namespace Ixvetia.Standalone.Shared.FileDialogs
{
    public class FileDialogs : IFileDialogsService
    {
        public string OpenDialog(string initialDirectory = null)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The filter is a single description/pattern pair.
            dialog.Filter = "GameOfLifeConfigFiles|*.*";
            if (initialDirectory != null)
            {
                dialog.InitialDirectory = initialDirectory;
            }
            // ShowDialog yields a nullable bool, and only an explicit true counts as a confirmed
            // choice, so both false and null fall through to returning null.
            bool? result = dialog.ShowDialog();
            if (result != null && (bool)result)
            {
                return dialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Delegates with a null path, so the folder dialog opens at its default location.
        /// </summary>
        public string ChooseDirectoryDialog()
        {
            return ChooseDirectoryDialog(null);
        }

        public string ChooseDirectoryDialog(string current)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (current != null)
            {
                dialog.SelectedPath = current;
            }
            // Only OK returns the path; Cancel or closing the window returns null even if a folder
            // was highlighted.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return dialog.SelectedPath;
            }
            return null;
        }

        public string SaveDialog(
            FileDialogTargetType targetType,
            string initialDirectory = null,
            string title = null,
            string fileName = null)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            dialog.FileName = fileName;
            if (title != null)
                dialog.Title = title;

            if (initialDirectory != null)
                dialog.InitialDirectory = initialDirectory;

            // Each check stands alone and sets Filter only for its own type, so a type with no
            // check here, such as MDB, leaves the dialog with no filter and every file listed.
            if (targetType == FileDialogTargetType.GameOfLifeProjects)
                dialog.Filter = "GameOfLifeConfigFiles|*.*";

            if (targetType == FileDialogTargetType.UmdbImportExport)
                dialog.Filter = "UmdbImportExportFiles|*.*";

            if (targetType == FileDialogTargetType.SQLiteFiles)
                dialog.Filter = "SQLiteFiles|*.*";

            if (targetType == FileDialogTargetType.TXT)
                dialog.Filter = "TXT|*.txt";

            if (targetType == FileDialogTargetType.EsriProjectFiles)
                dialog.Filter = "ESRIProjectFiles|*.*";

            if (targetType == FileDialogTargetType.EsriPackageFiles)
                dialog.Filter = "ESRIPackageFiles|*.*";

            if (targetType == FileDialogTargetType.PNG)
                dialog.Filter = "PNG|*.png";

            // The patterns are joined with semicolons, so a name ending in .png, .bmp, .jpg or
            // .jpeg passes this one filter.
            if (targetType == FileDialogTargetType.PNGBMPJPEG)
                dialog.Filter = "PNGBMPJPEG|*.png;*.bmp;*.jpg;*.jpeg";           

            if (targetType == FileDialogTargetType.CSV)
                dialog.Filter = "CSV|*.csv";

            if (targetType == FileDialogTargetType.JSON)
                dialog.Filter = "JSON|*.json";

            if (targetType == FileDialogTargetType.ZIP)
                dialog.Filter = "ZIP|*.zip";

            bool? result = dialog.ShowDialog();
            if (result != null && (bool)result)
            {
                return dialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Works like SaveDialog but covers a different set of types: MDB is handled here, while
        /// UmdbImportExport and ZIP get no filter.
        /// </summary>
        public string OpenDialog(
            FileDialogTargetType targetType,
            string initialDirectory = null,
            string title = null)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (title != null)
                dialog.Title = title;

            if (initialDirectory != null)
                dialog.InitialDirectory = initialDirectory;

            if (targetType == FileDialogTargetType.GameOfLifeProjects)
                dialog.Filter = "GameOfLifeConfigFiles|*.*";

            if (targetType == FileDialogTargetType.TXT)
                dialog.Filter = "TXT|*.txt";

            if (targetType == FileDialogTargetType.JSON)
                dialog.Filter = "JSON|*.json";

            if (targetType == FileDialogTargetType.EsriProjectFiles)
                dialog.Filter = "ESRIProjectFiles|*.*";

            if (targetType == FileDialogTargetType.EsriPackageFiles)
                dialog.Filter = "ESRIPackageFiles|*.*";

            if (targetType == FileDialogTargetType.PNGBMPJPEG)
                dialog.Filter = "PNGBMPJPEG|*.png;*.bmp;*.jpg;*.jpeg";

            if (targetType == FileDialogTargetType.PNG)
                dialog.Filter = "PNG|*.png";

            if (targetType == FileDialogTargetType.CSV)
                dialog.Filter = "CSV|*.csv";

            if (targetType == FileDialogTargetType.MDB)
                dialog.Filter = "MDB|*.mdb";

            if (targetType == FileDialogTargetType.SQLiteFiles)
                dialog.Filter = "SQLiteFiles|*.*";

            bool? result = dialog.ShowDialog();
            if (result != null && (bool)result)
            {
                return dialog.FileName;
            }
            return null;
        }
    }
}

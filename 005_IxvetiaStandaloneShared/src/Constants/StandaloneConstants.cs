/*
 * Supplies the fixed file-type filter text that file dialogs show and match files against, kept as
 * compile-time constants.
 */
namespace Ixvetia.Standalone.Shared.Constants
{
    /// <summary>
    /// Filters of the file dialogs ("description|pattern[;pattern]", see FileDialogs), one per FileDialogTargetType.
    /// </summary>
    public static class StandaloneConstants
    {
        /// <summary>
        /// Two description|pattern pairs, so the dialog offers XML files and, as a second choice,
        /// every file.
        /// </summary>
        public const string ErGisConfigFileDialogFilter = "Project configuration (*.xml)|*.xml|All files (*.*)|*.*";
        public const string UmdbImportExportFileDialogFilter = "User management export (*.zip)|*.zip";
        public const string SQLiteFilesFileDialogFilter = "SQLite database (*.sqlite;*.db)|*.sqlite;*.db";
        public const string TXTFileDialogFilter = "Text files (*.txt)|*.txt";
        /// <summary>
        /// The semicolon joins patterns inside one pair, so a single choice lists both project and
        /// document files.
        /// </summary>
        public const string EsriProjectFileDialogFilter = "ArcGIS projects and documents (*.aprx;*.mxd)|*.aprx;*.mxd";
        public const string PackageFileDialogFilter = "ArcGIS packages (*.ppkx;*.mpkx;*.mpk)|*.ppkx;*.mpkx;*.mpk";
        public const string PngFileDialogFilter = "PNG image (*.png)|*.png";
        /// <summary>
        /// Both .jpg and .jpeg are listed because each pattern matches only its own extension.
        /// </summary>
        public const string PNGBMPJPEGFileDialogFilter = "Images (*.png;*.bmp;*.jpg;*.jpeg)|*.png;*.bmp;*.jpg;*.jpeg";
        public const string CSVFileDialogFilter = "CSV files (*.csv)|*.csv";
        public const string JsonFileDialogFilter = "JSON files (*.json)|*.json";
        public const string ZipFileDialogFilter = "ZIP archives (*.zip)|*.zip";
        public const string MDBFileDialogFilter = "Access database (*.mdb;*.accdb)|*.mdb;*.accdb";
    }
}

namespace Ixvetia.Standalone.Shared.FileDialogs
{
    /// <summary>
    /// Chooses the extension filter for the file dialogs. The numbers are explicit, so keep
    /// existing values stable and append new ones.
    /// </summary>
    public enum FileDialogTargetType
    {
        /// <summary>
        /// XML file type
        /// </summary>
        XML = 0,

        /// <summary>
        /// PNG file type
        /// </summary>
        PNG = 1,

        /// <summary>
        /// Bitmap Files
        /// </summary>
        PNGBMPJPEG = 2,

        /// <summary>
        /// JSON file type
        /// </summary>
        JSON = 3,

        /// <summary>
        /// CSV file type
        /// </summary>
        CSV = 4,

        /// <summary>
        /// Esri Project Files
        /// </summary>
        EsriProjectFiles = 5,

        /// <summary>
        /// Esri package files
        /// </summary>
        EsriPackageFiles = 6,

        /// <summary>
        /// Microsoft Access Database
        /// </summary>
        MDB = 7,

        /// <summary>
        /// SQLite database files.
        /// </summary>
        SQLiteFiles = 8,

        /// <summary>
        /// ZIP file type
        /// </summary>
        ZIP = 9,

        /// <summary>
        /// Plain text files.
        /// </summary>
        TXT = 10,

        /// <summary>
        /// File extension filter for Projects export
        /// </summary>
        UmdbImportExport = 11,

        /// <summary>
        /// Project configuration files (XML)
        /// </summary>
        ErGisConfig = XML,

        /// <summary>
        /// Names the Standalone uses for the targets above.
        /// </summary>
        ProjectConfiguration = XML,
        APPLICATION_CONFIGURATION = XML,
        ApplicationConfigurationToJson = JSON,
        CSVFileValidationErrors = CSV,
        DOUCMENTS = CSV,
        Image = PNGBMPJPEG,
        Screenshot = PNGBMPJPEG,
        MapDocumentOpen = EsriProjectFiles,
        WebPage = EsriProjectFiles,
        MapPackageOpen = EsriPackageFiles,
        OpenEsriPackageFile = EsriPackageFiles,
        ZipXml = ZIP,
        SupportPackage = ZIP,
        Export = UmdbImportExport,

        /// <summary>
        /// Targets without a filter of their own (the dialog lists all files).
        /// </summary>
        All = 12,
        HTMLDocument = 13,
        XmlDirectory = 14,
        MissingIndices = 15,
        SelectFileWhichIsntOpenInESRI = 16,
        SETTINGS_ORACLE_SETTINGS_FILE = 17
    }
}

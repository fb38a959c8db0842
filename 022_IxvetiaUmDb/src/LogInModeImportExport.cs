namespace Ixvetia.UmDb
{
    /// <summary>
    /// Art der Anmeldung über einen Dateipfad
    /// </summary>
    public enum LogInModeImportExport
    {
        /// <summary>
        /// Import aus einer XML-Datei
        /// </summary>
        ImportXml = 0,
        /// <summary>
        /// Export in eine XML-Datei
        /// </summary>
        ExportXml = 1,
        /// <summary>
        /// Import aus einer SQLite-Datei
        /// </summary>
        ImportSqlite = 2,
        /// <summary>
        /// Export in eine SQLite-Datei
        /// </summary>
        ExportSqlite = 3
    }
}

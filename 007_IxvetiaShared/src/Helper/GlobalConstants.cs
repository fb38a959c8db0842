namespace Ixvetia.Shared
{
    /// <summary>
    /// Fixed texts of the http communication and the time formats of file names.
    /// </summary>
    public static class GlobalConstants
    {
        public const string GET = "GET";
        public const string POST = "POST";

        public const string WWW_CONTENT_TYPE = "application/";
        public const string X_WWW_FORM_URL_ENCODED = "x-www-form-urlencoded";
        public const string WWW_PLAIN_XML = "xml";

        public const string LOCATION = "Location";

        /// <summary>
        /// WebExceptionStatus names, lowercased, for which the server counts as not reachable.
        /// </summary>
        public const string TIMEOUT = "timeout";
        public const string SENDFAILURE = "sendfailure";

        /// <summary>
        /// ErrorType of the exceptions of the WebOffice bribero interface.
        /// </summary>
        public const string BRIBERO = "bribero";

        /// <summary>
        /// Time stamp appended to request urls to bypass caches.
        /// </summary>
        public const string XML_TIME = "yyyyMMddHHmmssfff";

        /// <summary>
        /// Time stamps in file names.
        /// </summary>
        public const string TIME_PATH = "yyyy-MM-dd_HH-mm-ss";
        public const string TIME_PATH_MINUTES = "yyyy-MM-dd_HH-mm";
        public const string DATE_PATH = "yyyy-MM-dd";

        /// <summary>
        /// File endings and names of the user-management database dumps and backups (lower case).
        /// </summary>
        public const string SqliteExtension = ".sqlite";
        public const string SqlitePhoningExtension = ".sqlite.dump";
        public const string XmlExtension = ".xml";
        public const string VerwaltungsdatenbankDumpPrefix = "UMDB_";
        public const string VerwaltungsdatenbankDumpDateDelimiter = "_";
        public const string VerwaltungsdatenbankDumpExtension = ".dump";
    }
}

namespace Ixvetia.XmlModel.Bralemex.Model.ModelShortcuts
{
    /// <summary>
    /// Languages, attribute names and XPath formats of the search and DbConnect model.
    /// </summary>
    public static class LA
    {
        public const string PROJECT_LANGUAGE_DE = "de";

        public const string PROJECT_LANGUAGE_EN = "en";

        /// <summary>Parameter name of the key set of an external-app search integration.</summary>
        public const string EBN = "EBN";

        /// <summary>Localisation key of the "without name" text of a search result.</summary>
        public const string ms_CommonElementsResultViewWithoutName = "ms_CommonElementsResultViewWithoutName";

        public const string ATTR_SEARCH_USER = "user";

        public const string ATTR_SEARCH_DATABASE = "database";

        public const string ATTR_SEARCH_ID = "id";

        public const string ATTR_GENERICHAS_NAME = "name";

        /// <summary>The table elements that reference the DbConnect {0}.</summary>
        public const string FORMAT_XMLTABLE_BY_DBCONNECT_GET_XMLTABLETECHINALNAMES_XPATH_WITH_ParamName = "//table[@ref-dbconnect='{0}']";
    }
}

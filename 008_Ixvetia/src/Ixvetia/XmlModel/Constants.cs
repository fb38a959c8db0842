namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Path tokens of the schema-key XPaths and names of the built-in request types.
    /// </summary>
    internal static class Constants
    {
        internal const string EMPTY = "";

        /// <summary>Namespace prefix stripped from key selector paths.</summary>
        internal const string PATH_PREFIX = "bralemex:";

        internal const string PATH_CURRENT_NODE = ".";

        /// <summary>Descendant selector: the name follows its three characters.</summary>
        internal const string PATH_RESERVED = ".//";

        /// <summary>Child-of-current selector: the name follows its two characters.</summary>
        internal const string PATH_ARC_CHAR = "./";

        internal const string ATTRIBUTEINDICATOR = "@";

        internal const string WARNOUTRO = ".";

        internal const string NAME_XML_REQUEST_TYPE = "XMLREQUESTTYPE";

        internal const string NAME_XML_REQUEST_HTTP_METHOD_TYPE = "XMLREQUESTHTTPMETHODTYPE";

        internal const string NAME_SYNXML_REQUEST_TYPE = "SYNXMLREQUESTTYPE";

        internal const string NAME_XML_REQUEST_ACCESS_TYPE = "XMLREQUESTACCESSTYPE";

        internal const string NAME_XML_REQUEST_CONDITION_CATEGORY = "XMLREQUESTCONDITIONCATEGORY";

        internal const string NAME_XML_REQUEST_MESSAGE_TYPE = "XMLREQUESTMESSAGETYPE";
    }
}

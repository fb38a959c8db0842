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

        internal const string EMPTY_STRING = "";

        /// <summary>{0} an element name: the children of the context element of that name.</summary>
        internal const string XPATH_SEARCH_ALL_CHILDS_WITHOUT_ATTRIBUTES = "./{0}";

        /// <summary>Every element of the document whose name follows.</summary>
        internal const string XPATH_SEARCH_ALL_CHILDS_WITH_ALL_ATTRIBUTES = "//";

        /// <summary>Put before an absolute or any-depth path of an element.</summary>
        internal const string XPATH_SEARCH_DOCUMENT_ROOT_CHILD_ABSOLUTE = "";

        /// <summary>{0} the path of a list element, {1} the name of its entries.</summary>
        internal const string XPATH_SEARCH_ROOT_CHILDS_WITHOUT_ATTRIBUTES = "{0}/{1}";

        /// <summary>Pieces of the XML difference messages.</summary>
        internal const string MESSAGE_STATUS_INSERT = " inserted into ";
        internal const string MESSAGE_STATUS_MOVE = "moved ";
        internal const string MESSAGE_STATUS_FROM = " from ";
        internal const string MESSAGE_STATUS_TO_ANOTHER = " to ";
        internal const string MESSAGE_STATUS_VALUE_SEPERATOR = ": ";
        internal const string MESSAGE_STATUS_TO = " -> ";
    }
}

namespace Ixvetia.XmlModel
{
    /// <summary>
    /// XML values and XPaths of the application configuration and extent services. Paths carry no
    /// namespace prefix (see BralemexSchemaConstants).
    /// </summary>
    internal static class XmlConstants
    {
        internal const string XML_SLASH = "/";
        internal const string XML_EMPTY = "";
        internal const string XML_TRUE = "true";
        internal const string XML_FALSE = "false";

        /// <summary>{0} an element name, found at any depth.</summary>
        internal const string XPATH_ALL_OF = "//{0}";

        /// <summary>A child of any element; a relative path follows.</summary>
        internal const string XPATH_CHILDREN_OF_ANY = "//*/";

        /// <summary>{0} the name attribute of the extent.</summary>
        internal const string XPATH_BRALEMEX_SCHEMA_EXTENTS_AND_EXTENT_WITH_NAME_ATTRIBUTE = "/synxml/webgis/projectconfig/extents/extent[@name='{0}']";
    }
}

namespace Ixvetia.XmlModel
{
    /// <summary>
    /// XPath format and message of the bookmark service.
    /// </summary>
    internal static class StringTableResource
    {
        /// <summary>{0} the path, used as it is.</summary>
        internal const string STR_XPATH_ONLY = "{0}";
        internal const string STR_XPATH_NOT_FOUND = "The element of the XPath was not found.";
    }
}

namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Attribute names read by their full name.
    /// </summary>
    internal static class FullQualifiedStringNames
    {
        /// <summary>The external call id of a bookmark (BralemexSchemaConstants.ATTRIBUTE_EXTCALLID).</summary>
        internal const string EXTCALLID = "extcallid";
    }
}

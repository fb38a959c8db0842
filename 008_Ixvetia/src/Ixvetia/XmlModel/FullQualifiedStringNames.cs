namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Attribute names read by their full name.
    /// </summary>
    internal static class FullQualifiedStringNames
    {
        /// <summary>The external call id of a bookmark.</summary>
        internal static readonly string EXTCALLID = Bralemex.BralemexSchemaConstants.ATTRIBUTE_EXTCALLID;
    }
}

namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Messages of the resource service.
    /// </summary>
    internal static class BralemexResource
    {
        internal const string CANT_REPAIR_SEARCH_RESOURCE = "The resource of the search cannot be repaired.";

        /// <summary>{0} the service type, {1} the element path.</summary>
        internal const string XML_SCHEMA_ELEMENT_NOT_IN_XSD = "{0}: the element {1} is not in the XSD.";
    }
}

namespace Ixvetia.Standalone.Shared
{
    /// <summary>
    /// Localisation keys of optional messages of the GIS service pages; each member holds its own name,
    /// the key in Ixvetia.Globalisation's Txt.resx.
    /// </summary>
    internal static class GisServicesOptionalMessageKeys
    {
        internal const string NO_SELECTED_SERVICE_MATCHING_WEBOFFICE_MAP = nameof(NO_SELECTED_SERVICE_MATCHING_WEBOFFICE_MAP);
    }
}

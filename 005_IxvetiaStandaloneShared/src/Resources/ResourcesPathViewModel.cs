namespace Ixvetia.Standalone.Shared
{
    /// <summary>
    /// Localisation keys of the ArcGIS service page (ArcGisMapServicesViewModel); each member holds its own
    /// name, the key in Ixvetia.Globalisation's Txt.resx.
    /// </summary>
    internal static class ResourcesPathViewModel
    {
        internal const string CAPTION_MUSTEND_WITH = nameof(CAPTION_MUSTEND_WITH);

        internal const string CAPTION_AND = nameof(CAPTION_AND);

        internal const string ERROR_WEBOFFICE_SERVICE_PROBLEM = nameof(ERROR_WEBOFFICE_SERVICE_PROBLEM);

        /// <summary>Command parameter of the "use an existing service" choice.</summary>
        internal const string CAPTION_USE_EXISTING_SERVICE = nameof(CAPTION_USE_EXISTING_SERVICE);
    }
}

namespace Ixvetia.Standalone.Shared.Wizard.MapService.Model
{
    /// <summary>
    /// Filter for the kind of ArcGIS service to list or add. ARCGIS_ALL_SERVICE and
    /// ARCGIS_MAP_OR_FEATURE_SERVICE stand for groups of service types, not a single one.
    /// </summary>
    public enum ArcGisMapServiceType
    {
        ARCGIS_ALL_SERVICE = 0,
        ARCGIS_MAP_SERVICE = 1,
        ARCGIS_MAP_OR_FEATURE_SERVICE = 2,
        ARCGIS_FEATURE_SERVICE = 3,
        ARCGIS_IMAGE_SERVICE = 4,
        ARCGIS_SYNOUTPUT_SERVICE = 5,
        ARCGIS_GEO_SERVICE = 6,
        ARCGIS_VECTORTILE_SERVICE = 7,
        ARCGIS_GP_SERVICE = 8,
        ARCGIS_PRINT_SERVICES = 9,

        /// <summary>
        /// Map services together with the services that are not blocked out.
        /// </summary>
        ARCGIS_MAP_AND_NONBLOCKOUT_SERVICE = 10,

        /// <summary>
        /// Names the Standalone's wizards use for the types above: the project map page lists all services (XSD 107 and later) or map services; the overview map is a map service.
        /// </summary>
        ArcGisSever = ARCGIS_ALL_SERVICE,
        ArcGisRestService = ARCGIS_MAP_SERVICE,
        Basemap = ARCGIS_MAP_SERVICE,
        SmartMapService = ARCGIS_IMAGE_SERVICE,
        SmartMapOrFeatureService = ARCGIS_MAP_OR_FEATURE_SERVICE,
        FeatureService = ARCGIS_FEATURE_SERVICE,
        VectorTileService = ARCGIS_VECTORTILE_SERVICE,
        GeometryServer = ARCGIS_GEO_SERVICE,
        GeoprocessorService = ARCGIS_GP_SERVICE,
        GeoprocessorTaskService = ARCGIS_GP_SERVICE,
        GpPrint = ARCGIS_PRINT_SERVICES,
        SYN_OUTPUT_SERVICE = ARCGIS_SYNOUTPUT_SERVICE
    }
}

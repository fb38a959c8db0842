/*
 * Holds the base-map catalogue as groups of string constants that share a name stem: for each
 * entry a service URL or URL template, a localisation key used as its name, a thumbnail style and
 * an external call id. The ArcGIS raster entries give only a base URL ending in a slash. The
 * vector-tile entries use another host and carry no thumbnail. Two of the OSM entries give tile
 * URL templates, and the Bing entries give a map type in place of any URL. The class keeps no
 * state and has no methods; every value is a compile-time constant.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    /// <summary>
    /// The catalogue of preconfigured base maps: service URL (the MapServer or VectorTileServer
    /// suffix is appended by the caller), name (a localisation key), thumbnail style and external
    /// call id of each.
    /// </summary>
    internal static class CommonResources
    {
        /// <summary>
        /// The trailing slash lets the suffix be joined on directly: this URL plus "MapServer"
        /// gives .../services/World_Topo_Map/MapServer, while a URL without the slash would fuse
        /// the service name and suffix into one path segment.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WTM = "https://services.arcgisonline.com/ArcGIS/rest/services/World_Topo_Map/";
        /// <summary>
        /// Each NAME value equals its own constant name, because it is a localisation key and not
        /// display text; this holds for every NAME constant in the class.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WTM_NAME = "ARCGIS_ONLINE_SERVICE_WTM_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WTM_THUMB = "BaseMapThumbnailWTM";
        /// <summary>
        /// All seventeen external call ids in this class differ from one another, so each id names
        /// exactly one catalogue entry.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WTM_EXT_CALLID = "WTM";

        internal const string ARCGIS_ONLINE_SERVICE_WSM = "https://services.arcgisonline.com/ArcGIS/rest/services/World_Street_Map/";
        internal const string ARCGIS_ONLINE_SERVICE_WSM_NAME = "ARCGIS_ONLINE_SERVICE_WSM_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WSM_THUMB = "BaseMapThumbnailWSM";
        internal const string ARCGIS_ONLINE_SERVICE_WSM_EXT_CALLID = "WSM";

        internal const string ARCGIS_ONLINE_SERVICE_WI = "https://services.arcgisonline.com/ArcGIS/rest/services/World_Imagery/";
        internal const string ARCGIS_ONLINE_SERVICE_WI_NAME = "ARCGIS_ONLINE_SERVICE_WI_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WI_THUMB = "BaseMapThumbnailWI";
        internal const string ARCGIS_ONLINE_SERVICE_WI_EXT_CALLID = "WI";

        internal const string ARCGIS_ONLINE_SERVICE_NGWM = "https://services.arcgisonline.com/ArcGIS/rest/services/NatGeo_World_Map/";
        internal const string ARCGIS_ONLINE_SERVICE_NGWM_NAME = "ARCGIS_ONLINE_SERVICE_NGWM_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_NGWM_THUMB = "BaseMapThumbnailNGWM";
        internal const string ARCGIS_ONLINE_SERVICE_NGWM_EXT_CALLID = "NGWM";

        internal const string ARCGIS_ONLINE_SERVICE_WSR = "https://services.arcgisonline.com/ArcGIS/rest/services/World_Shaded_Relief/";
        internal const string ARCGIS_ONLINE_SERVICE_WSR_NAME = "ARCGIS_ONLINE_SERVICE_WSR_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WSR_THUMB = "BaseMapThumbnailWSR";
        internal const string ARCGIS_ONLINE_SERVICE_WSR_EXT_CALLID = "WSR";

        internal const string ARCGIS_ONLINE_SERVICE_WTB = "https://services.arcgisonline.com/ArcGIS/rest/services/World_Terrain_Base/";
        internal const string ARCGIS_ONLINE_SERVICE_WTB_NAME = "ARCGIS_ONLINE_SERVICE_WTB_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WTB_THUMB = "BaseMapThumbnailWTB";
        internal const string ARCGIS_ONLINE_SERVICE_WTB_EXT_CALLID = "WTB";

        /// <summary>
        /// The Canvas services sit in a folder of the REST root, so the folder segment comes before
        /// the service name in the base URL, ahead of any appended suffix.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WLGB = "https://services.arcgisonline.com/ArcGIS/rest/services/Canvas/World_Light_Gray_Base/";
        internal const string ARCGIS_ONLINE_SERVICE_WLGB_NAME = "ARCGIS_ONLINE_SERVICE_WLGB_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WLGB_THUMB = "BaseMapThumbnailWLGB";
        internal const string ARCGIS_ONLINE_SERVICE_WLGB_EXT_CALLID = "WLGB";

        internal const string ARCGIS_ONLINE_SERVICE_WDGB = "https://services.arcgisonline.com/ArcGIS/rest/services/Canvas/World_Dark_Gray_Base/";
        internal const string ARCGIS_ONLINE_SERVICE_WDGB_NAME = "ARCGIS_ONLINE_SERVICE_WDGB_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WDGB_THUMB = "BaseMapThumbnailWDGB";
        internal const string ARCGIS_ONLINE_SERVICE_WDGB_EXT_CALLID = "WDGB";

        /// <summary>
        /// Like the Canvas entries, this one includes its folder (Ocean) in the base URL.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WOB = "https://services.arcgisonline.com/ArcGIS/rest/services/Ocean/World_Ocean_Base/";
        internal const string ARCGIS_ONLINE_SERVICE_WOB_NAME = "ARCGIS_ONLINE_SERVICE_WOB_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WOB_THUMB = "BaseMapThumbnailWOB";
        internal const string ARCGIS_ONLINE_SERVICE_WOB_EXT_CALLID = "WOB";

        /// <summary>
        /// The two vector-tile entries live on a different host from the raster ones and define
        /// only a URL, a name and a call id, with no THUMB constant.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_WSM_VT = "https://basemaps.arcgis.com/arcgis/rest/services/World_Basemap_v2/";
        internal const string ARCGIS_ONLINE_SERVICE_WSM_VT_NAME = "ARCGIS_ONLINE_SERVICE_WSM_VT_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_WSM_VT_EXT_CALLID = "WSM_VT";

        internal const string ARCGIS_ONLINE_SERVICE_OSM_VT = "https://basemaps.arcgis.com/arcgis/rest/services/OpenStreetMap_v2/";
        internal const string ARCGIS_ONLINE_SERVICE_OSM_VT_NAME = "ARCGIS_ONLINE_SERVICE_OSM_VT_NAME";
        internal const string ARCGIS_ONLINE_SERVICE_OSM_VT_EXT_CALLID = "OSM_VT";

        /// <summary>
        /// A comma-separated list of three sub domain values; the OSM tile templates below carry a
        /// {subDomain} placeholder.
        /// </summary>
        internal const string ARCGIS_ONLINE_SERVICE_OSM_SUBDOMAIN = "a,b,c";

        /// <summary>
        /// The plain OSM entry has a name, a thumbnail and a call id but no URL constant; only the
        /// cycle and transport variants give templates.
        /// </summary>
        internal const string OSM_SERVICE_NAME = "OSM_SERVICE_NAME";
        internal const string OSM_SERVICE_THUMB = "BaseMapThumbnailOSM";
        internal const string OSM_SERVICE_EXT_CALLID = "OSM";
        internal const string OSM_SERVICE_CYCLE_URL = "https://{subDomain}.tile.thunderforest.com/cycle/{level}/{col}/{row}.png";
        internal const string OSM_SERVICE_CYCLE_NAME = "OSM_SERVICE_CYCLE_NAME";
        internal const string OSM_SERVICE_CYCLE_THUMB = "BaseMapThumbnailOSMCycle";
        internal const string OSM_SERVICE_CYCLE_EXT_CALLID = "OSM_CYCLE";
        internal const string OSM_SERVICE_TRANSPORT_URL = "https://{subDomain}.tile.thunderforest.com/transport/{level}/{col}/{row}.png";
        internal const string OSM_SERVICE_TRANSPORT_NAME = "OSM_SERVICE_TRANSPORT_NAME";
        internal const string OSM_SERVICE_TRANSPORT_THUMB = "BaseMapThumbnailOSMTransport";
        internal const string OSM_SERVICE_TRANSPORT_EXT_CALLID = "OSM_TRANSPORT";

        /// <summary>
        /// The Bing entries carry a map type string in place of a URL; ROAD, AERIAL and HYBRID use
        /// Road, Aerial and AerialWithLabels.
        /// </summary>
        internal const string BING_SERVICE_ROAD_NAME = "BING_SERVICE_ROAD_NAME";
        internal const string BING_SERVICE_ROAD_THUMB = "BaseMapThumbnailBingRoad";
        internal const string BING_SERVICE_ROAD_MAP_TYPE = "Road";
        internal const string BING_SERVICE_ROAD_EXT_CALLID = "BING_ROAD";
        internal const string BING_SERVICE_AERIAL_NAME = "BING_SERVICE_AERIAL_NAME";
        internal const string BING_SERVICE_AERIAL_THUMB = "BaseMapThumbnailBingAerial";
        internal const string BING_SERVICE_AERIAL_MAP_TYPE = "Aerial";
        internal const string BING_SERVICE_AERIAL_EXT_CALLID = "BING_AERIAL";
        internal const string BING_SERVICE_HYBRID_NAME = "BING_SERVICE_HYBRID_NAME";
        internal const string BING_SERVICE_HYBRID_THUMB = "BaseMapThumbnailBingHybrid";
        /// <summary>
        /// The hybrid entry is the only Bing entry whose map type is not its own stem.
        /// </summary>
        internal const string BING_SERVICE_HYBRID_MAP_TYPE = "AerialWithLabels";
        internal const string BING_SERVICE_HYBRID_EXT_CALLID = "BING_HYBRID";

        /// <summary>
        /// Not a base-map entry: a service type name that stands apart from the catalogue groups
        /// above.
        /// </summary>
        internal const string JDBC_SERVICE_TYPE = "JDBC";
    }
}

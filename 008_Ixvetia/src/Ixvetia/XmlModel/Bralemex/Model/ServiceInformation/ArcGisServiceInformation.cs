/*
 * Describes an ArcGIS service entry and classifies it by type, mostly by comparing the lower-cased
 * end of ServiceUrlRest with the server suffixes in ArcGisServerConstants. When a ServiceElement
 * is attached, the dynamic and image checks defer to BralemexSchemaElementService instead of the
 * stored flag or the URL. The two static factories build the vector tile base map entries, and
 * ArcGisOnlineHostedServiceInformation extends this class for its map server entries.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class ArcGisServiceInformation : ServiceInformationDto
    {
        public static List<ServiceInformationDto> GetPreconfiguredArcGisOnlineVectorTilesServices()
        {
            return new List<ServiceInformationDto>()
            {
                GetArcGisOnlineServiceWsmVt(),
                GetArcGisOnlineServiceOsmVt()
            };
        }

        /// <summary>
        /// A null URL gives false through the null-conditional chain; the slash in front of the
        /// suffix means only a whole final path segment matches, so a URL whose last segment merely
        /// ends in the suffix text does not count.
        /// </summary>
        public bool IsFeatureService => ServiceUrlRest?.ToLower().EndsWith($"/{ArcGisServerConstants.FEATURESERVER.ToLower()}") ?? false;

        public bool IsVectorTileService => ServiceUrlRest?.ToLower().EndsWith($"/{ArcGisServerConstants.VECTORTILESERVER.ToLower()}") ?? false;

        public bool IsGeometryService => ServiceUrlRest?.ToLower().EndsWith($"/{ArcGisServerConstants.GEOMETRYSERVER.ToLower()}") ?? false;

        /// <summary>
        /// The value from the setter is returned only while no ServiceElement is attached; once one
        /// is, the element check decides and the stored value is ignored.
        /// </summary>
        public bool IsDynamicService
        {
            get
            {
                if (ServiceElement != null)
                    return Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaElementService.IsElementDynamicService(ServiceElement);

                return _isDynamicService;
            }
            set => _isDynamicService = value;
        }

        /// <summary>
        /// When an element is attached, the answer comes from the element-name check that the
        /// Bralemex service code provides. Without an element, it comes from the image server
        /// suffix on the URL.
        /// </summary>
        public bool IsImageService
        {
            get
            {
                if (ServiceElement != null)
                    return Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaElementService.IsElementImageService(ServiceElement);

                return ServiceUrlRest?.ToLower().EndsWith($"/{ArcGisServerConstants.IMAGESERVER.ToLower()}") ?? false;
            }
        }

        /// <summary>
        /// True for any URL not classed as feature or image, even without the map server suffix: a
        /// vector tile URL, or a null URL with no element attached, both give true.
        /// </summary>
        public bool IsMapService => (ServiceUrlRest?.ToLower().EndsWith($"/{ArcGisServerConstants.MAPSERVER.ToLower()}") ?? false) || (!IsFeatureService && !IsImageService);
        public bool IsSynOutputService
        {
            get => _synOutputService;
            set => _synOutputService = value;
        }

        public bool IsDynamicServiceByTileInfo { get => _isDynamicServiceByTileInfo; set => _isDynamicServiceByTileInfo = value; }

        /// <summary>
        /// Null until assigned, since the backing field has no initialiser, so callers must check
        /// before iterating.
        /// </summary>
        public List<System.Tuple<string, bool, bool, bool>> LayerIdentifiers
        {
            get => _layerIdentifiers;
            set => _layerIdentifiers = value;
        }

        /// <summary>
        /// Uses the vector tile server suffix, so IsVectorTileService is true and, through the
        /// fallback, IsMapService is too unless an attached element reports an image service.
        /// </summary>
        public static ServiceInformationDto GetArcGisOnlineServiceWsmVt()
        {
            return new ArcGisServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WSM_VT + ArcGisServerConstants.VECTORTILESERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WSM_VT_NAME),
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WSM_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WSM_VT_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceOsmVt()
        {
            return new ArcGisServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_OSM_VT + ArcGisServerConstants.VECTORTILESERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_OSM_VT_NAME),
                ThumbnailStyle = CommonResources.OSM_SERVICE_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_OSM_VT_EXT_CALLID
            };
        }

        private bool _isDynamicService = false;
        private bool _synOutputService = false;
        private bool _isDynamicServiceByTileInfo = false;
        private List<System.Tuple<string, bool, bool, bool>> _layerIdentifiers;
    }
}

/*
 * Builds lookup caches that tie the fields of a connected map's layers to keys taken from the
 * project configuration, and exposes facts about the connection's map, service and connector. The
 * constructor stores its collaborators, lower-cases the service identifiers, creates a
 * table-of-contents mapping and fills the caches. UpdateFieldCache rebuilds both caches from the
 * current map with a key scheme chosen by map type, and GetFieldCacheEnties and GetFieldCacheEntry
 * rebuild the same keys to read them back. UpdateTocMapping replaces the mapping on a worker
 * thread, refreshes the caches and publishes a connection-state event. Callers that swap the map
 * use UpdateMapWithFieldCache so the caches follow it.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.ArcGisApi.Model;
using System.Windows;
using Ixvetia.Shared.Wcf;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.XmlModel;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.Exceptions;
using Ixvetia.UmDb;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Caliburn.Micro;
using Ixvetia.Standalone.Events;
using Ixvetia.XmlModel.Bralemex;
using System.ServiceModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectConnectionServiceMapping  : IEsriConnectorProjectConnectionServiceMapping
    {
        #region members
        /// <summary>
        /// Goes between the layer part of a cache key and the field name. Writers in
        /// UpdateFieldCache and readers in the lookup methods all append this same string, so their
        /// keys only match while they share it.
        /// </summary>
        private static readonly string _FieldSeperator = "@BRALEMEX@~";
        private IEventAggregator _EventAggregator;
        private Map _Map;
        private readonly object _TocMappingLock = new object();

        // caching of fields
        private Dictionary<string, LayerField> FieldCache { get; set; }
        /// <summary>
        /// Maps a layer key that ends in the separator to every field under that layer. FieldCache
        /// maps the same key plus a field name to a single field.
        /// </summary>
        private Dictionary<string, List<LayerField>> FieldListCache { get; set; }
        #endregion

        #region methods
        public string ErrorMessage { get; set; } = "";

        public EsriConnectorProjectConnectionServiceMapping(
            IEventAggregator eventAggregator,
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            IProjectConfiguration projectConfiguration,
            BralemexSchemaGisServicesService bralemexSchemaGisServicesService,
            string projectServiceID,
            string projectServiceUrlRest,
            string projectServiceNameRest,
            bool isMapableLayers,
            bool isFeatureServiceLayer,
            Map map,
            IWcfConnection wcfConnection
            )
        {
            _EventAggregator = eventAggregator;
            UserManagementService = userManagementService;
            // The flag is true only for a feature service layer whose XSD major version is at
            // least 107. For example, a feature service at major 106 gives false and one at 107
            // gives true. It acts on the passed map before that map is stored in _Map.
            map.UpdateLayerDepthFirstNr(isFeatureServiceLayer && (VersionUtil.GetXsdVersionNumberMajor(projectConfiguration?.XsdVersionNumber, true) < 107) == false);

            _Map = map;

            // create cache
            FieldCache = new Dictionary<string, LayerField>();
            FieldListCache = new Dictionary<string, List<LayerField>>();

            BralemexSchemaGisServicesService = bralemexSchemaGisServicesService;
            ConfigurationProfile = configurationProfile;
            ProjectConfiguration = projectConfiguration;
            // Null stays null. Bing keys in UpdateFieldCache embed the lower-cased
            // ProjectServiceID.
            ProjectServiceID = projectServiceID?.ToLower();
            ProjectServiceNameRest = projectServiceNameRest?.ToLower();
            ProjectServiceUrlRest = projectServiceUrlRest?.ToLower();
            IsMapableLayers = isMapableLayers;
            // The map's own error becomes this connection's error, which HasError reports.
            ErrorMessage = map.ErrorMessage;
            WcfConnection = wcfConnection;

            // Must come after Map and WcfConnection are set, because IsFeatureService reads both.
            // Must also come before UpdateFieldCache, which throws a GuiException for any field
            // while TocMapping is null.
            TocMapping = new EsriConnectorProjectConnectionServiceMappingToc(configurationProfile, IsFeatureService);

            UpdateFieldCache();
        }

        /// <summary>
        /// Swaps in the new map and rebuilds both caches, so later lookups see the new map's
        /// fields.
        /// </summary>
        public void UpdateMapWithFieldCache(Map map)
        {

            _Map = map;
            UpdateFieldCache();
        }

        public void UpdateIsConnected()
        {
            // Publishes the event on the UI thread and carries the project configuration with it.
            DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(_EventAggregator, new Events.Event(EventType.UPDATE_CONNECTION_IS_CONNECTED, ProjectConfiguration));
        }

        /// <summary>
        /// Fills local dictionaries and only assigns them to the properties after every layer is
        /// processed, so the caches in use are never filled in place.
        /// </summary>
        public void UpdateFieldCache()
        {
            //Initilaze cached variables first and clear cache
            bool hasFields = false;
            Dictionary<string, LayerField> cache = new Dictionary<string, LayerField>();
            Dictionary<string, List<LayerField>> cacheList = new Dictionary<string, List<LayerField>>();

            // Only layers implementing IFieldLayer whose FieldsError has no value contribute. Each
            // of their fields is keyed according to the map type.
            _Map.Layers.ForEach(layer =>
            {
                if (layer is IFieldLayer fieldLayer)
                {
                    //wait for every field first, then break
                    if (!fieldLayer.FieldsError.HasValue)
                    {
                        fieldLayer.Fields.ForEach(field =>
                        {
                            if (TocMapping == null)
                            {
                                throw new GuiException("UpdateFieldCache(): TocMapping is null. This should never happen.");
                            }

                            // WFS maps key each field under every table id of the layer, in two
                            // forms. Take table id "Roads", namespaced layer name N and field
                            // "Name": the keys are "WFS_roads" + N + separator + "Name" and
                            // "WFS_roads" + separator + "Name".
                            if (MapType == MapType.WfsMap)
                            {
                                //Wfs layer only contains fields of the checked layer
                                TocMapping.GetWfsTableIds(layer, Map?.NormalisedUrl).ForEach(layerId =>
                                {
                                    hasFields = true;
                                    // GetFieldCacheEnties reaches this longer key when jdbcTableId
                                    // equals the namespaced name. It reaches key2 when jdbcTableId
                                    // is null or empty.
                                    string key = "WFS_" + layerId?.ToLower() + (fieldLayer as WfsLayer)?.NameWithNamespace + _FieldSeperator;
                                    string key1 = key + field.Name;
                                    string key2 = "WFS_" + layerId?.ToLower() + _FieldSeperator;
                                    string key3 = key2 + field.Name;
                                    cache[key1] = field;
                                    cache[key3] = field;
                                    // Lists are created on first use. A field reached through
                                    // several table ids lands in several lists, and a repeated key
                                    // in the dictionary keeps the last field.
                                    if (!cacheList.ContainsKey(key))
                                    {
                                        cacheList[key] = new List<LayerField>();
                                    }
                                    if (!cacheList.ContainsKey(key2))
                                    {
                                        cacheList[key2] = new List<LayerField>();
                                    }
                                    cacheList[key].Add(field);
                                    cacheList[key2].Add(field);
                                });
                                // Leaves only this field's lambda, so the next field is still
                                // processed and the generic mapping below is skipped for WFS maps.
                                return;
                            }

                            if (MapType == MapType.BingMap)
                            {
                                hasFields = true;
                                // Bing keys join the lower-cased layer identifier and the service
                                // id. A lookup matches when layerId is the identifier and
                                // jdbcTableId is the lower-cased service id.
                                string key = layer?.LayerIdentifier?.ToLower() + ProjectServiceID + _FieldSeperator;
                                string key1 = key + field.Name;
                                cache[key1] = field;
                                if (!cacheList.ContainsKey(key))
                                {
                                    cacheList[key] = new List<LayerField>();
                                }
                                cacheList[key].Add(field);
                                return;
                            }

                            // Other map types key each field under every configuration element
                            // mapped to this layer. Null elements are skipped.
                            TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(layer).ForEach(e =>
                            {
                                if (e != null)
                                {
                                    hasFields = true;
                                    string layerMappingName = e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING);

                                    // Falls back to the feature layer mapping attribute. If both
                                    // attributes are empty or null, the key becomes the bare
                                    // separator.
                                    if (string.IsNullOrEmpty(layerMappingName))
                                    {
                                        layerMappingName = e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING);
                                    }
                                    string key = layerMappingName?.ToLower() + _FieldSeperator;
                                    string key1 = key + field.Name;
                                    cache[key1] = field;
                                    if (!cacheList.ContainsKey(key))
                                    {
                                        cacheList[key] = new List<LayerField>();
                                    }
                                    cacheList[key].Add(field);
                                }
                            });
                        });
                    }
                }
            });

            FieldCache = cache;
            FieldListCache = cacheList;

            // The mappings event is sent only when at least one field was keyed. A map with no
            // usable fields leaves empty caches and sends nothing.
            if (hasFields == true)
            {
                DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(_EventAggregator, new Events.Event(EventType.UPDATE_FIELD_MAPPINGS, ProjectConfiguration));
            }
        }

        public UserManagementService UserManagementService { get; }

        /// <summary>
        /// Get all fields of a layer by serach for layer_id + jdbcTableId.
        /// Every field with his cachekey has to be covered, because of diferent layerid, jdbc and wfsLayerType combinations.
        /// This leads us to thta point where we have to test all of them.
        /// e.g. search for projects_1 and projects_1@BRALEMEX@~projects_1 and test both of them with the element name.
        /// </summary>
        /// <param name="layerElementname">Siblingname of the layer SearchLayer, SearchEditlayer, SearchLayerWfs, SearchFeatureType</param>
        /// <param name="layerId">layerId of the used layer</param>
        /// <param name="jdbcTableId">jdbcTable of the layer</param>
        /// <returns></returns>
        public List<LayerField> GetFieldCacheEnties(string layerElementname, string layerId, string jdbcTableId)
        {
            // Rebuilds the key the way UpdateFieldCache writes it. "WFS_" is added only for the
            // two WFS search element names, layerId is lower-cased and jdbcTableId is appended
            // unchanged, with null giving "". For example, a non-WFS element with layerId
            // "Parcels" and no table gives "parcels" + separator. A missing key returns null, not
            // an empty list; a hit returns the cached list itself.
            string cacheKey = ((string.Equals(layerElementname, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE) || string.Equals(layerElementname, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER_WFS)) ? "WFS_" : "") + layerId?.ToLower() + (jdbcTableId == null ? "" : jdbcTableId) + _FieldSeperator;

            if (!FieldListCache.ContainsKey(cacheKey))
            {
                return null;
            }

            return FieldListCache[cacheKey];
        }


        /// <summary>
        /// Gets the full cache entry of a field.
        /// This uses WfsLayers.
        /// </summary>
        /// <param name="layerElementname">Siblingname of the layer SearchLayer, SearchEditlayer, SearchLayer_wfs, SearchFeatureType.</param>
        /// <param name="layerId">LayerId of the Layer to be checked.</param>
        /// <param name="jdbcTableId">jdbcTable of the layer.</param>
        /// <param name="field">fieldname</param>
        /// <returns></returns>
        public LayerField GetFieldCacheEntry(string layerElementname, string layerId, string jdbcTableId, string field)
        {
            // string.Format writes null arguments as "". So a WFS element with layerId "Roads",
            // null jdbcTableId and field "Name" yields "WFS_roads" + separator + "Name", the short
            // WFS key written by UpdateFieldCache.
            string cacheKey = string.Format("{0}{1}{2}{3}{4}", (string.Equals(layerElementname, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE) || string.Equals(layerElementname, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER_WFS)) ? "WFS_" : "", layerId?.ToLower(), jdbcTableId, _FieldSeperator, field);
            if (!FieldCache.ContainsKey(cacheKey))
            {
                return null;
            }

            return FieldCache[cacheKey];
        }

        public bool IsFeatureService
        {
            get
            {// everything else will be handled as mapservice
                // With no map or a non-HTTP connector, the answer comes from the project
                // configuration for ProjectServiceID. Otherwise it comes from the flag the HTTP
                // map carries.
                if (Map == null || !IsHttpConnection)
                {
                    return BralemexSchemaGisServicesService.IsServiceFeatureService(ConfigurationProfile.ProjectLanguage, ProjectConfiguration?.XsdModel, ProjectConfiguration?.XmlModel?.XMLDocument, ProjectServiceID);
                }
                else
                {
                    return Map.HttpIsFeatureService;
                }
            }
        }

        public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; private set; }

        public EsriConnectorProjectConnectionServiceMappingToc TocMapping { get; private set; }
        ConfigurationProfile ConfigurationProfile { get; set; }


        #region map delegates
        public double?[] Extent => _Map?.FullExtent;
        public bool HasFullExtent => _Map != null && _Map.HasFullExtent;
        #endregion


        public IProjectConfiguration ProjectConfiguration { get; private set; }
        public string ProjectServiceID { get; set; }


        public string ProjectServiceNameRest { get; set; }
        public string ProjectServiceUrlRest { get; set; }
        
        public bool IsMapableLayers { get; set; }

        public bool HasError => !string.IsNullOrEmpty(ErrorMessage);


        /// <summary>
        /// Shows the REST URL if one is set; otherwise a fixed Bing Maps URL for Bing maps;
        /// otherwise the map name. The connector type follows in parentheses and is read from
        /// WcfConnection without a null check.
        /// </summary>
        public string DisplayName => string.Format("{0} ({1})", (!string.IsNullOrEmpty(ProjectServiceUrlRest)) ? ProjectServiceUrlRest : (Map?.MapType == MapType.BingMap) ? "https://www.bing.com/maps" : Map?.Name, WcfConnection.ConnectorType);
        public string MapName => _Map?.Name;
        /// <summary>
        /// MapId, MapType, MapUri and MapNormalisedUrl dereference _Map directly and throw when no
        /// map is set, unlike MapName, Extent and HasFullExtent.
        /// </summary>
        public Guid MapId => _Map.Id;
        public Map Map
        {
            get { return _Map; }
            set { _Map = value; }
        }
        public MapType MapType => _Map.MapType;

        public bool IsArcMapOrArcGisProConnection
        {
            get
            {
                // A null connection gives false, because the null-conditional yields null and that
                // matches neither connector type.
                return WcfConnection?.ConnectorType == ConnectorType.ArcMap || WcfConnection?.ConnectorType == ConnectorType.ArcgisPro;
            }
        }

        public bool IsHttpConnection => WcfConnection?.ConnectorType == ConnectorType.HTTP;
        public string MapUri => _Map.Uri;
        public string MapNormalisedUrl => _Map.NormalisedUrl;
        public IWcfConnection WcfConnection { get; set; }

        public async Task UpdateTocMapping(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration)
        {
            // With no XML model the current mapping and caches are kept and no event is sent.
            if (projectConfiguration.XmlModel == null)
            {
                return;
            }
            await Task.Run(() =>
            {
                // TocMapping is replaced before UpdateFieldCache runs, so the caches are built
                // from the new mapping. Passing this lets the mapping reach the connection.
                TocMapping = new EsriConnectorProjectConnectionServiceMappingToc(_EventAggregator, configurationProfile, UserManagementService, projectConfiguration, BralemexSchemaGisServicesService, this, IsMapableLayers);
                UpdateFieldCache();
                UpdateIsConnected();
            });
        }
        #endregion
    }
}

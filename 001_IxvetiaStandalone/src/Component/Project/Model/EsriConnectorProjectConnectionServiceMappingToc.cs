/*
 * Pairs the layers of one ArcGIS map, fetched over WCF for a single service connection, with the
 * layer elements of the project XML configuration, and answers lookups about that pairing. The
 * full constructor does all the work in a fixed order: it indexes map layers by identifier, runs
 * the feature-layer renamer, groups configuration elements by identifier, pairs equal identifiers,
 * and finally writes group and annotation flags back into the XML. After construction the
 * dictionaries are not changed again, and every query method only reads them. The set of mapped
 * project names is cached lazily and reset whenever the mapping is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Caliburn.Micro;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectConnectionServiceMappingToc
    {
        #region fields

        private ConfigurationProfile _ConfigurationProfile;

        private IProjectConfiguration _ProjectConfiguration;
        /// <summary>
        /// Map layers keyed by LayerIdentifier; a later layer with the same identifier overwrites
        /// an earlier one.
        /// </summary>
        private Dictionary<string, BaseLayer> _esriLayers = new Dictionary<string, BaseLayer>();
        /// <summary>
        /// Several configuration elements can share one layer identifier, so each key holds a list.
        /// </summary>
        private Dictionary<string, List<IXmlElement>> _projectConfigLayer = new Dictionary<string, List<IXmlElement>>();
        /// <summary>
        /// Key is the map layer identifier and value the project layer identifier; MapEsriLayer
        /// only ever adds entries whose key equals their value.
        /// </summary>
        private Dictionary<string, string> _mapEsriConnectorLayerToProjectLayer = new Dictionary<string, string>();
        private Dictionary<string, bool> _EsriConnectorLayerIsTable = new Dictionary<string, bool>();
        /// <summary>
        /// Lazy cache of the mapping's values; null means GetDistinctProjectLayerNames must rebuild
        /// it.
        /// </summary>
        private HashSet<string> _projectLayerNames = null;
        /// <summary>
        /// Lowest string-matching score that GetProbableLayerMatches accepts as a suggestion.
        /// </summary>
        private static double _MinimumProbabilityMatching = 0.65;

        #endregion fields

        #region properties

        public Dictionary<string, string> MapEsriConnectorLayerToProjectLayer => _mapEsriConnectorLayerToProjectLayer;




        private Map _Map;

        #endregion properties

        #region constructor

        /// <summary>
        /// Sets only the feature-service flag, so the dictionaries stay empty and every lookup
        /// returns an empty list, null, false or -1.
        /// </summary>
        public EsriConnectorProjectConnectionServiceMappingToc(ConfigurationProfile configurationProfile, bool isFeatureService)
        {
            IsFeatureService = isFeatureService;
        }

        public EsriConnectorProjectConnectionServiceMappingToc(
            IEventAggregator eventAggregator,
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            IProjectConfiguration projectConfiguration,
            BralemexSchemaGisServicesService bralemexSchemaGisServicesService,
            EsriConnectorProjectConnectionServiceMapping connection,
            bool isLayerMapable)
        {
            // Without an XML model the instance keeps its empty dictionaries and a null project
            // configuration.
            if (projectConfiguration.XmlModel == null)
                return;

            _ProjectConfiguration = projectConfiguration;
            IsFeatureService = connection.IsFeatureService;
            _ConfigurationProfile = configurationProfile;

            _mapEsriConnectorLayerToProjectLayer.Clear();
            _projectLayerNames = null;

            Map map = null;

            _esriLayers = new Dictionary<string, BaseLayer>();
            _projectConfigLayer = new Dictionary<string, List<IXmlElement>>();

            // A non-mappable connection keeps its configuration and flag but has no layers on
            // either side.
            if (isLayerMapable == false)
                return;

            // The map is assigned inside the callback; if the service returns no opened map for
            // this id, construction stops with empty dictionaries.
            WcfHelper.Using<MapServiceClient>(connection.WcfConnection.GetNewMapServiceClient(), u => map = u.GetOpenedMapById(connection.MapId, false));

            if (map == null)
                return;

            // Depth-first numbering is passed true only for a feature service whose XSD major
            // version is at least 107.
            map.UpdateLayerDepthFirstNr(connection.IsFeatureService && VersionUtil.GetXsdVersionNumberMajor(projectConfiguration?.XsdVersionNumber) >= 107);

            _Map = map;

            foreach (BaseLayer layer in map.Layers)
            {
                // Standalone tables are indexed only from XSD major version 105 upward; all other
                // layer kinds are always indexed.
                if (!(layer is StandaloneTableLayer) || VersionUtil.GetXsdVersionNumberMajor(projectConfiguration.XsdVersionNumber) >= 105)
                {
                    _esriLayers[layer.LayerIdentifier] = layer;
                }
            }
            new EsriConnectorProjectConnectionFeatureLayerMapper().AutoRenameFeatureLayers(eventAggregator, userManagementService, projectConfiguration, map, connection);
            AddProjectConfigLayer(projectConfiguration, bralemexSchemaGisServicesService, connection);

            // Needs both dictionaries filled, so it must follow AddProjectConfigLayer.
            MapEsriLayer();

            SetIsGroupLayerAndIsAnnotationLayer(projectConfiguration);
        }

        private void AddProjectConfigLayer(IProjectConfiguration projectConfiguration, BralemexSchemaGisServicesService bralemexSchemaGisServicesService, EsriConnectorProjectConnectionServiceMapping connection)
        {
            // Elements whose identifier is null or empty are skipped entirely and never appear in
            // the index.
            foreach (IXmlElement xmlLayer in bralemexSchemaGisServicesService.GetXmlLayerMappingsByServiceID(projectConfiguration?.XmlModel?.XMLDocument, connection.ProjectServiceID, IsFeatureService))
            {
                var key = new BralemexSchemaGisServicesService().GetLayerIdentifierFromXmlElement(xmlLayer);
                if (!string.IsNullOrEmpty(key))
                {
                    if (!_projectConfigLayer.ContainsKey(key))
                    {
                        _projectConfigLayer[key] = new List<IXmlElement>();
                    }
                }

                if (!string.IsNullOrEmpty(key))
                    _projectConfigLayer[key].Add(xmlLayer);
            }
        }

        /// <summary>
        /// Pairs layers by exact identifier equality only. For example, a map layer "Roads" and two
        /// XML elements with identifier "Roads" produce the single entry Roads→Roads, because the
        /// inner check stops the second element from adding a duplicate key.
        /// </summary>
        private void MapEsriLayer()
        {
            foreach (var key in _esriLayers.Keys)
            {
                if (_projectConfigLayer.ContainsKey(key) && !_mapEsriConnectorLayerToProjectLayer.ContainsKey(key))
                {
                    _projectConfigLayer[key].ForEach(a =>
                        {
                            if (!_mapEsriConnectorLayerToProjectLayer.ContainsKey(key))
                            {
                                _mapEsriConnectorLayerToProjectLayer.Add(key, key);
                            }
                        });
                }
            }

            // Clears the cache so that the next read of project names reflects the new mapping.
            _projectLayerNames = null;
        }

        private void SetIsGroupLayerAndIsAnnotationLayer(IProjectConfiguration projectConfiguration)
        {
            // Flags are written only when the configuration uses feature layers in its layer
            // mapping, and only to elements whose identifier also exists in the map.
            bool isUsingFeatureServices = new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration.XmlModel?.XMLDocument);

            if (isUsingFeatureServices)
            {
                foreach (var key in _esriLayers.Keys)
                {
                    if (_projectConfigLayer.ContainsKey(key) && _esriLayers.ContainsKey(key))
                    {
                        _projectConfigLayer[key].ForEach(l =>
                        {
                            l.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_GROUP, _esriLayers[key].IsGroupLayer);
                            l.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_ANNOTATION, _esriLayers[key].IsAnnotationLayer);
                        });
                    }
                }
            }
        }

        #endregion constructor

        #region EsriTableService

        /// <summary>
        /// Returns an empty list for anything that is not a WFS layer. A null URL falls back to the
        /// opened map's normalised URL.
        /// </summary>
        public List<string> GetWfsTableIds(BaseLayer layer, string normalisedUrl, bool checkUrlInsteadId = false)
        {
            if (layer is WfsLayer wfs)
            {
                return new BralemexSchemaWfsService().GetWfsTableIdId(_ProjectConfiguration?.XmlModel?.XMLDocument, normalisedUrl ?? _Map?.NormalisedUrl, wfs.Name, checkUrlInsteadId);
            }

            return new List<string>();
        }

        public bool IsFeatureService { get; private set; } = false;

        /// <summary>
        /// For each map layer that is not yet mapped, picks the configuration identifier with the
        /// highest score that is at least 0.65. With scores 0.7 and 0.9 the 0.9 identifier wins;
        /// ties keep the first one found because the comparison is strict. A layer whose best score
        /// is 0.6 gets no entry. Several map layers may be matched to the same identifier.
        /// </summary>
        public Dictionary<string, string> GetProbableLayerMatches()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();

            foreach (var key in _esriLayers.Keys)
            {
                string match = null;
                double val = 0;

                foreach (var toc in _projectConfigLayer.Keys)
                {
                    double curVal = StringHelper.GetStringMatchingDistance(key, toc);

                    if (!_mapEsriConnectorLayerToProjectLayer.ContainsKey(key) && curVal > val && curVal >= _MinimumProbabilityMatching)
                    {
                        val = curVal;
                        match = toc;
                    }
                }

                if (!string.IsNullOrEmpty(match))
                {
                    map.Add(key, match);
                }
            }

            return map;
        }

        /// <summary>
        /// Builds the set once from the mapping's values and then reuses it until MapEsriLayer
        /// resets it.
        /// </summary>
        private HashSet<string> GetDistinctProjectLayerNames()
        {
            if (_projectLayerNames == null)
            {
                _projectLayerNames = CollectionHelper.ToHashSet(_mapEsriConnectorLayerToProjectLayer.Values);
            }

            return _projectLayerNames;
        }

        public List<BaseLayer> GetNotConnectedEsriConnectorLayers()
        {
            // Leaves out annotation sublayers and standalone tables that are attached tables, even
            // when they are unmapped.
            return _esriLayers.Where(l => !(l.Value is AnnotationSubLayer)).Where(l => (l.Value as StandaloneTableLayer)?.IsAttachedTable != true).Where(l => !_mapEsriConnectorLayerToProjectLayer.ContainsKey(l.Key)).Select(l => l.Value).ToList();
        }

        public List<BaseLayer> GetConnectedEsriConnectorLayers()
        {
            return _esriLayers.Where(l => _mapEsriConnectorLayerToProjectLayer.ContainsKey(l.Key)).Select(l => l.Value).ToList();
        }

        public List<IXmlElement> GetNotConnectedProjectConfigurationLayers()
        {
            // A configuration identifier counts as connected when it appears among the mapping's
            // values; the element lists are flattened into a single list.
            return _projectConfigLayer.Where(l => !GetDistinctProjectLayerNames().Contains(l.Key)).Select(l => l.Value).SelectMany(l => l).ToList();
        }

        public List<IXmlElement> GetConnectedProjectConfigurationLayers()
        {
            return _projectConfigLayer.Where(l => GetDistinctProjectLayerNames().Contains(l.Key)).Select(l => l.Value).SelectMany(l => l).ToList();
        }

        public BaseLayer GetEsriConnectorLayerFromLayerId(string layerId)
        {
            // Matches either the layer-id or the feature-layer-id attribute and returns the map
            // layer for the first match, or null when nothing matches.
            return GetConnectedProjectConfigurationLayers()
                .Where(x => string.Equals(x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), layerId) || string.Equals(x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING), layerId)).Select(xmlLayer => GetEsriConnectorLayerFromProjectConfigurationLayer(xmlLayer)).FirstOrDefault();
        }

        public BaseLayer GetEsriConnectorLayerFromProjectConfigurationLayer(IXmlElement layer)
        {
            var projectLayerIdentifier = new BralemexSchemaGisServicesService().GetLayerIdentifierFromXmlElement(layer);

            if (!string.IsNullOrEmpty(projectLayerIdentifier))
            {
                if (!GetDistinctProjectLayerNames().Contains(projectLayerIdentifier))
                {
                    return null;
                }

                // Reverse lookup that takes the first map identifier whose mapped value equals the
                // project identifier; the check above ensures such an entry exists.
                var esriLayerIdentifier = _mapEsriConnectorLayerToProjectLayer.Where(map => map.Value.Equals(projectLayerIdentifier)).Select(map => map.Key).FirstOrDefault();

                if (_esriLayers.ContainsKey(esriLayerIdentifier))
                {
                    return _esriLayers[esriLayerIdentifier];
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        public List<IXmlElement> GetProjectConfigurationLayerChildrenFromEsriConnectorLayer(BaseLayer layer)
        {
            // Only layers whose TotalPath has at most one entry are searched. Children are found
            // by key prefix, so layer "Base" collects elements mapped from "Base//Roads" and
            // "Base//Rivers".
            if (layer.TotalPath.Count > 1)
                return new List<IXmlElement>();

            return _mapEsriConnectorLayerToProjectLayer.Where(l => l.Key.StartsWith(layer.LayerIdentifier + "//")).Select(x => _projectConfigLayer[x.Value]).SelectMany(l => l).ToList();
        }

        public List<IXmlElement> GetProjectConfigurationLayerFromEsriConnectorLayer(BaseLayer layer)
        {
            // Returns the stored list itself rather than a copy, so changes made by callers alter
            // this object's state.
            if (!_mapEsriConnectorLayerToProjectLayer.ContainsKey(layer.LayerIdentifier))
                return new List<IXmlElement>();

            string layerIdentifier = _mapEsriConnectorLayerToProjectLayer[layer.LayerIdentifier];

            if (_projectConfigLayer.ContainsKey(layerIdentifier))
                return _projectConfigLayer[layerIdentifier];
            else
                return new List<IXmlElement>();
        }

        public bool IsEsriConnectorLayerTable(string identifier)
        {
            if (!_esriLayers.ContainsKey(identifier))
                return false;

            return _esriLayers[identifier] is StandaloneTableLayer;
        }

        public bool IsEsriConnectorGroupLayer(string identifier)
        {
            if (!_esriLayers.ContainsKey(identifier))
                return false;

            return _esriLayers[identifier].IsGroupLayer;
        }

        /// <summary>
        /// Returns -1 for an identifier that is not indexed.
        /// </summary>
        public int GetEsriConnectorLayerDepthFirstNr(string identifier)
        {
            if (!_esriLayers.ContainsKey(identifier))
                return -1;

            return _esriLayers[identifier].LayerDepthFirstNr;
        }

        public bool IsEsriConnectorAnnotationLayer(string identifier)
        {
            if (!_esriLayers.ContainsKey(identifier))
                return false;

            return _esriLayers[identifier].IsAnnotationLayer;
        }

        public bool IsProjectLayerTable(string identifier)
        {
            if (!_projectConfigLayer.ContainsKey(identifier))
                return false;

            // True when any of the elements sharing this identifier is a table mapping.
            return _projectConfigLayer[identifier].Any(l => new BralemexSchemaGisServicesService().IsTableMapping(l));
        }

        #endregion EsriTableService
    }
}

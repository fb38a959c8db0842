/*
 * Builds the rows of a layer-selection wizard as LayerElement objects, from two sources: layer
 * mappings already stored in the XML model, and layers reported by a connected map that have no
 * row yet. Each row holds current and "Original" copies of its identify, search, map tip and
 * reference scale settings, and both copies start with the same value. Standalone tables and group
 * layers never become rows. The second public method takes the rows from the first so that it can
 * skip layer identifiers already present. A shared private step attaches the layer's search
 * results and picks the one that the layer-list entry references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Service
{
    public class ModelMapper
    {
        /// <summary>
        /// Only mappings that are not table mappings and that carry a layer identifier attribute
        /// are considered. A mapping is dropped silently when GetLayerFromMapping returns null, so
        /// an empty or fully filtered input gives an empty list.
        /// </summary>
        public List<LayerElement> GetExistingLayerMappingToLayers(IXmlModel xmlModel, List<IXmlElement> existingMapping, Map m, string serviceId, string projectLanguage)
        {
            List<LayerElement> result = new List<LayerElement>();
            existingMapping
                .Where(l => !new BralemexSchemaGisServicesService().IsTableMapping(l))
                .Where(l => l.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER))
                .ToList()
                .ForEach(mapping =>
                {
                    LayerElement layer = GetLayerFromMapping(xmlModel, m, serviceId, mapping, projectLanguage);
                    if (layer != null) { result.Add(layer); }
                });
            return result;
        }

        public List<LayerElement> GetNotAlreadyExistingLayersFromRestToLayers(IXmlModel xmlModel, List<LayerElement> currentLayers, Map map, string serviceId, string projectLanguage)
        {
            List<LayerElement> result = new List<LayerElement>();
            // Annotation sublayers, standalone tables and group layers are skipped. Map layers are
            // compared against the existing rows by identifier, ignoring case through ToLower. Two
            // null identifiers count as equal under string.Equals.
            map.Layers
                .Where(l => !l.IsAnnotationSubLayer)
                .Where(l => !l.IsStandaloneTableOrGroupLayer)
                .Where(layer => !currentLayers.Concat(result).Any(l => string.Equals(l.LayerID?.ToLower(), layer.LayerIdentifier?.ToLower())))
                .ToList().ForEach(layer => 
                { 
                    result.Add(GetLayerFromConnectedLayer(map, serviceId, xmlModel, layer, projectLanguage)); 
                });
            return result;
        }

        private LayerElement GetLayerFromMapping(IXmlModel xmlModel, Map m, string serviceId, IXmlElement mapping, string projectLanguage)
        {
            // This flag decides which layer list GetLayerFromLayerList searches. It is later
            // passed on as the feature-service flag when search results are loaded.
            bool isFeatureLayer = new BralemexSchemaGisServicesService().IsFeatureLayerIdMappingElement(mapping);
            string layerId = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(mapping, false);

            if (layerId != null)
            {
                // The map layer is matched by the mapping's identifier attribute, ignoring case,
                // not by layerId. If there is no match, or the match is a standalone table or
                // group layer, no row is made.
                BaseLayer layerInMap = m.Layers.FirstOrDefault(l => string.Equals(l.LayerIdentifier?.ToLower(), mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false)?.ToLower()));
                if (layerInMap?.IsStandaloneTableOrGroupLayer == true || layerInMap == null) { return null; }
                // This may be null when the layer has no layer-list entry. IsInLayerMapping
                // records that case, and every getter below receives the same value.
                IXmlElement layerInLayerList = new BralemexSchemaLayerLayerGroupService().GetLayerFromLayerList(xmlModel, layerId, isFeatureLayer);
                LayerElement elem = new LayerElement()
                {
                    LayerID = mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false),
                    FriendlyLayerID = new BralemexSchemaGisServicesService().GetFriendlyNameFromLayerMapping(mapping),
                    MappingXmlElement = mapping,
                    Layer = layerInMap,
                    SelectedSearchResultIdOriginal = new BralemexSchemaLayerLayerGroupService().GetSearchResultId(layerInLayerList),
                    IsIdentifySelectPossible = new BralemexSchemaLayerLayerGroupService().IsCanSelectFromLayer(layerInLayerList),
                    IsIdentifySelectPossibleOriginal = new BralemexSchemaLayerLayerGroupService().IsCanSelectFromLayer(layerInLayerList),
                    IsMapTipSet = new BralemexSchemaLayerLayerGroupService().HasLayerMapTip(layerInLayerList),
                    IsMapTipSetOriginal = new BralemexSchemaLayerLayerGroupService().HasLayerMapTip(layerInLayerList),
                    IsInLayerMapping = layerInLayerList != null,
                    IsSearchPossible = new BralemexSchemaLayerLayerGroupService().IsCanQueryFromLayer(layerInLayerList),
                    IsSearchPossibleOriginal = new BralemexSchemaLayerLayerGroupService().IsCanQueryFromLayer(layerInLayerList),
                    ReferenceScale = new BralemexSchemaLayerLayerGroupService().GetRefrenceScaleFromLayer(layerInLayerList),
                    ReferenceScaleOriginal = new BralemexSchemaLayerLayerGroupService().GetRefrenceScaleFromLayer(layerInLayerList)
                };
                // Here the search results are loaded with the WFS and JDBC flags off. The
                // layer-list entry is passed along so that its referenced result can be selected.
                this.AddStoredQueriesAndSearchResultsToLayerElement(xmlModel, layerInLayerList, serviceId, layerId, elem, isFeatureLayer, false, false, projectLanguage);
                return elem;
            }
            return null;
        }

        private LayerElement GetLayerFromConnectedLayer(Map m, string serviceId, IXmlModel xmlModel, BaseLayer layer, string projectLanguage)
        {
            // Only WFS maps can enable identify, search and layer-mapping. They do so only when a
            // feature type exists for this service and layer identifier. Every other map type
            // leaves these flags false.
            bool hasWfsLayerFunability = false;
            if (m.MapType == MapType.WfsMap)
            {
                hasWfsLayerFunability = new BralemexSchemaLayerLayerGroupService().GetWfsFeatureTypeFromFeatureTypesList(xmlModel, serviceId, layer.LayerIdentifier) != null;
            }
            LayerElement newLayerElement = new LayerElement()
            {
                LayerID = layer.LayerIdentifier,
                FriendlyLayerID = layer.TotalPath?.LastOrDefault(),
                Layer = layer,
                IsIdentifySelectPossible = hasWfsLayerFunability,
                IsMapTipSet = false,
                IsInLayerMapping = hasWfsLayerFunability,
                IsSearchPossible = hasWfsLayerFunability,
                ReferenceScale = 0,
                IsIdentifySelectPossibleOriginal = hasWfsLayerFunability,
                IsSearchPossibleOriginal = hasWfsLayerFunability,
                IsMapTipSetOriginal = false,
                ReferenceScaleOriginal = 0,
            };

            // Search results are loaded only for WFS and JDBC table maps. No layer-list element is
            // passed in, so other map types get an empty SearchResults list.
            if (m.MapType == MapType.WfsMap)
            {
                this.AddStoredQueriesAndSearchResultsToLayerElement(xmlModel, null, serviceId, layer.LayerIdentifier, newLayerElement, false, true, false, projectLanguage);
            }
            if (m.MapType == MapType.JdbcTableMap)
            {
                this.AddStoredQueriesAndSearchResultsToLayerElement(xmlModel, null, serviceId, layer.LayerIdentifier, newLayerElement, false, false, true, projectLanguage);
            }
            return newLayerElement;
        }

        private void AddStoredQueriesAndSearchResultsToLayerElement(IXmlModel xmlModel, IXmlElement element, string serviceId, string layerIdOrWfsLayerIdentifier, LayerElement newLayerElement, bool isFeatureService, bool isWfsService, bool isJdbcService, string projectLanguage)
        {
            List<IXmlElement> searchResults = new BralemexSchemaLayerLayerGroupService().GetSearchResultsFromLayer(xmlModel, serviceId, layerIdOrWfsLayerIdentifier, false, isFeatureService, isWfsService, isJdbcService);
            // A null entry is placed ahead of the loaded results, once per call.
            newLayerElement.SearchResults.Add(null);
            searchResults.ForEach(qr =>
            {
                SearchResultElement newSearchResult = newLayerElement.CreateSearchResult(qr, projectLanguage);
                // A result becomes the selected one when its id equals the identify query-result
                // reference of element. If several results match, the last one in list order is
                // kept.
                if (string.Equals(new BralemexSchemaLayerLayerGroupService().GetIdentifyQueryResultRefIdFromLayer(element), new BralemexSchemaLayerLayerGroupService().GetSearchResultId(qr)))
                {
                    newLayerElement.SelectedSearchResult = newSearchResult;
                }
            });
            // Layers that report fields get one more search result, built without a source
            // element, after the loaded ones.
            if (newLayerElement.HasFields)
            {
                newLayerElement.CreateSearchResult();
            }
        }
    }
}

/*
 * Builds the LayerElement models the query wizard shows from two sources: layer-mapping XML
 * elements already in the project and the layers of the map loaded from the selected service. Both
 * paths filter by the state's IsAddAsLayer, so they yield either layers or standalone tables, and
 * they match map layers by identifier ignoring case. Each built element receives the project's
 * stored queries and search results for its layer, looked up under the selected service's
 * ServiceId. It also reads the project's search categories with localised aliases.
 */
using System.Collections.Generic;
using LayerElement = Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model.LayerElement;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Service
{
    public class ModelMapper
    {
        /// <summary>
        /// Generates the model from the existing mapping ( models created by Wizard or in XML/UI)
        /// </summary>
        /// <param name="xsdModel"></param>
        /// <param name="xmlModel"></param>
        /// <param name="existingMapping"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public List<LayerElement> GetExistingLayerMappingToLayers(SelectQueryLayerWizardState wizardState, 
            INotificationService notificationService,IXsdModelBase xsdModel, IXmlModel xmlModel, List<IXmlElement> existingMapping, Map m,string projectLanguage)
        {
            List<LayerElement> result = new List<LayerElement>();
            // IsTableMapping must differ from IsAddAsLayer, so layer mode keeps only non-table
            // mappings and table mode only table mappings; elements without a layer identifier
            // attribute are dropped, and mappings that GetLayerFromMapping rejects are skipped.
            existingMapping.Where(l => new BralemexSchemaGisServicesService().IsTableMapping(l) != wizardState.IsAddAsLayer).Where(l=>l.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)).ToList().ForEach(mapping =>
            {
                LayerElement newLayer = GetLayerFromMapping(wizardState,notificationService, xsdModel, xmlModel, m, mapping, projectLanguage);
                if (newLayer != null)
                {
                    result.Add(newLayer);
                }
            });
            return result;
        }

        /// <summary>
        /// Generates the models from the existing maps layers (it makes sure that it doesn't generate duplicate entries)
        /// </summary>
        /// <param name="xsdModel"></param>
        /// <param name="xmlModel"></param>
        /// <param name="currentLayers"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public  List<LayerElement> GetNotAlreadyExistingLayersFromRestToLayers(SelectQueryLayerWizardState wizardState, 
            INotificationService notificationService,IXsdModelBase xsdModel, List<LayerElement> currentLayers, IXmlModel xmlModel, Map map, string projectLanguage)
        {
            List<LayerElement> result = new List<LayerElement>();
            // First pass takes non-group layers of the requested kind whose lower-cased identifier
            // is not already present; for example, a current LayerID of Roads excludes a map layer
            // roads. The filter runs inside ToList before ForEach adds anything, so it compares
            // against result as it stood before this pass.
            map.Layers.Where(l=>!l.IsAnnotationSubLayer).Where(l=>wizardState.IsAddAsLayer!=l.IsStandaloneTable).Where(l=>!l.IsGroupLayer).
                Where(layer => !currentLayers.Concat(result).Any(l => string.Equals(l.LayerID?.ToLower(), layer.LayerIdentifier?.ToLower()))).ToList().ForEach(layer =>
            {
                result.Add(GetLayerFromConnectedLayer(wizardState,notificationService, xsdModel, xmlModel, layer, projectLanguage));
            });
            // Annotation layers already added by the first pass are now in result and get skipped,
            // so this pass adds annotation layers that are also group layers.
            map.Layers.Where(l=>!l.IsAnnotationSubLayer).Where(l=>wizardState.IsAddAsLayer!=l.IsStandaloneTable).Where(l=>l.IsAnnotationLayer).
                Where(layer => !currentLayers.Concat(result).Any(l => string.Equals(l.LayerID?.ToLower(), layer.LayerIdentifier?.ToLower()))).ToList().ForEach(layer =>
            {
                result.Add(GetLayerFromConnectedLayer(wizardState,notificationService, xsdModel, xmlModel, layer, projectLanguage));
            });
            return result;
        }

        private LayerElement GetLayerFromMapping(SelectQueryLayerWizardState wizardState,INotificationService notificationService, IXsdModelBase xsdModel, IXmlModel xmlModel, Map m, IXmlElement mapping, string projectLanguage)
        {
            // This flag decides how the id is read from the mapping and how it is matched in the
            // layer or table list and in the stored-query lookup.
            bool isFeatureLayerId = new BralemexSchemaGisServicesService().IsFeatureLayerIdMappingElement(mapping);
            string layerIdFromLayerMapping = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(mapping, isFeatureLayerId);
            if (layerIdFromLayerMapping != null)
            {
                var layerFromMap = m.Layers.FirstOrDefault(l=>string.Equals(l.LayerIdentifier?.ToLower(), mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)?.ToLower()));
                // Rejects mappings whose identifier has no map layer and layers of the wrong kind:
                // standalone tables and group layers in layer mode, everything else in table mode.
                // A missing layer makes the first comparison null == bool, which is false, so the
                // second test catches it.
                if (layerFromMap?.IsStandaloneTableOrGroupLayer == wizardState.IsAddAsLayer || layerFromMap == null)
                {
                    return null;
                }

                // Looked up in the project's layer list in layer mode or its table list in table
                // mode; IsInLayerMapping only records whether that lookup found an entry.
                IXmlElement serviceLayerMapping= null;
                if (wizardState.IsAddAsLayer)
                {
                     serviceLayerMapping = new BralemexSchemaLayerLayerGroupService().GetLayerFromLayerList(xmlModel, layerIdFromLayerMapping, isFeatureLayerId);
                }
                else
                {
                    serviceLayerMapping = new BralemexSchemaLayerLayerGroupService().GetTableFromTableList(xmlModel, layerIdFromLayerMapping, isFeatureLayerId);
                }
                    LayerElement newLayer = new LayerElement
                {
                    WizardState = wizardState,
                    XsdModel = xsdModel,
                    NotificationService = notificationService,
                    LayerID = mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER),
                    FriendlyLayerID = new BralemexSchemaGisServicesService().GetFriendlyNameFromLayerMapping(mapping),
                    MappingXmlElement = mapping,
                    Layer = layerFromMap,
                    IsInLayerMapping = serviceLayerMapping!=null
                };

                // Uses the id read from the mapping rather than the identifier attribute stored as
                // LayerID, and is flagged as feature or non-feature but never as WFS or JDBC.
                AddStoredQueriesAndSearchResultsToLayerElement(wizardState,xmlModel, layerIdFromLayerMapping, newLayer,
                    isFeatureLayerId, false, false, projectLanguage);
                return newLayer;
            }

            return null;
        }

        private LayerElement GetLayerFromConnectedLayer(SelectQueryLayerWizardState wizardState,INotificationService notificationService, IXsdModelBase xsdModel, IXmlModel xmlModel, BaseLayer layer, string projectLanguage)
        {
            LayerElement newLayer = new LayerElement
            {
                WizardState = wizardState,
                XsdModel = xsdModel,
                NotificationService = notificationService,
                LayerID = layer.LayerIdentifier,
                FriendlyLayerID = GetFriendName(layer),
                Layer = layer,
                IsInLayerMapping = false
            };
            // Only WFS and JDBC maps load stored queries and search results here, keyed by layer
            // identifier. WFS is checked first, and for other map kinds both lists stay as
            // LayerElement creates them.
            if (wizardState.IsWfsMap)
            {
                AddStoredQueriesAndSearchResultsToLayerElement(wizardState,xmlModel, layer.LayerIdentifier, newLayer, false, true, false,projectLanguage);
            }
            else if (wizardState.IsJdbcMap)
            {
                AddStoredQueriesAndSearchResultsToLayerElement(wizardState,xmlModel, layer.LayerIdentifier, newLayer, false, false, true,projectLanguage);
            }
            
            return newLayer;
        }

        private string GetFriendName(BaseLayer layer)
        {
            // JDBC tables use their display name. Any other layer uses the last segment of
            // TotalPath, giving null when the layer or path is null or the path is empty.
            if (layer is JdbcTable jdbcTable)
            {
                return jdbcTable?.DisplayName;
            }

            return layer?.TotalPath?.LastOrDefault();
        }

        private void AddStoredQueriesAndSearchResultsToLayerElement(SelectQueryLayerWizardState wizardState, IXmlModel xmlModel, string layerIdOrWfsLayerIdentifier,
            LayerElement newLayerElement, bool isFeatureService, bool isWfsService, bool isJdbcService, string projectLanguage)
        {
            // !IsAddAsLayer switches both lookups to table entries. SelectedArcGisService must be
            // set, because its ServiceId scopes both searches.
            var searchResults = new BralemexSchemaLayerLayerGroupService().GetSearchResultsFromLayer(xmlModel, wizardState.SelectedArcGisService.ServiceId, layerIdOrWfsLayerIdentifier, !wizardState.IsAddAsLayer, isFeatureService, isWfsService, isJdbcService);
            var storedQueries = new BralemexSchemaLayerLayerGroupService().GetStoredQueriesFromLayer(xmlModel, wizardState.SelectedArcGisService.ServiceId, layerIdOrWfsLayerIdentifier, !wizardState.IsAddAsLayer, isFeatureService, isWfsService, isJdbcService);
            // Each list gets a leading null entry before the real items, so a layer with two
            // stored queries ends up with three entries.
            newLayerElement.SearchResults.Add(null);
            newLayerElement.StoredQueries.Add(null);
            searchResults.ForEach(qr => newLayerElement.CreateSearchResult(qr, projectLanguage));
            storedQueries.ForEach(qr =>
            {
                StoredQueryElement storedQuery = newLayerElement.CreateStoredQuery(qr, projectLanguage);
                // The first stored query created becomes the selection, and later ones do not
                // replace it once one is set.
                if (newLayerElement.SelectedStoredQuery == null)
                {
                    newLayerElement.SelectedStoredQuery = storedQuery;
                }
            });
        }

        internal List<SearchCategory> GetSearchCategories(Ixvetia.Shared.ConfigurationProfile configurationProfile,INotificationService notificationService, BralemexSchema bralemexSchema, IXmlModel xmlModel)
        {
            // Matches each search category element directly under a search categories element
            // anywhere in the document. Each one is paired with its alias, resolved in the
            // profile's project language; the result is empty when there are none.
            return xmlModel.XMLDocument.EvaluateXPath($".//{BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORIES}/{BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORY}").Select(element => new SearchCategory(
                    new BralemexSchemaResourceService().GetResourceFromElement(element, BralemexSchemaConstants.ATTRIBUTE_SEARCHCATEGORY_ALIAS, configurationProfile.ProjectLanguage),
                    element)).ToList();
        }
    }
}

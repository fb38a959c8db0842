/*
 * Upgrades WO project configurations on open by replacing each WMS map service's separate
 * visible-layer and queryable-layer lists with one WMS layers element that carries both flags per
 * layer. TransformToNew finds the WMS service references under both the rep models and the base
 * map models. For each one it first reads the old lists through CollectLayerStates, then removes
 * them and writes the merged entries. It also moves the service's listed-layers-only attribute
 * onto the new element. GetNeededBackup runs the same service query and asks for a backup when any
 * service still has an old list.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlModel;
using System.Collections.Generic;
using System.Linq;
using Payloads;

namespace Ixvetia.XmlModel.Transformer
{
    /// <summary>
    /// Merge of WMSQueryable and VisibleLayers to one list of layers
    /// </summary>
    public class ConfigurationTransformerWMSQueryableVisibleLayerMerge : IConfigurationTransformer
    {
        /// <summary>
        /// Attribute and element names used only by the old layout; both come from PayloadDecoder.
        /// </summary>
        private static readonly string ListedLayersOnlyAttribute = PayloadDecoder.Kk();
        private static readonly string QueryableLayersElement = PayloadDecoder.KL();

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var result = new ConfigurationTransformerResult();
            if (trigger != TransformTrigger.ON_OPEN)
            {
                return result;
            }

            // Other configuration types are left untouched, but the result still passes through
            // the message step below, which adds nothing because HasChanges stays false.
            if (databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.WOProject)
            {
                // One XPath query covers both the rep model and the base map service references,
                // joined by the separator returned from PayloadDecoder.KJ().
                var serviceElements = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(
                    BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL_MAPSERVICE_REFERENCE_WMS + PayloadDecoder.KJ() +
                    BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS_MAPSERVICE_REFERENCE_WMS, null);

                foreach (var service in serviceElements)
                {
                    // The old lists must be read before RemoveChilden runs below, because
                    // CollectLayerStates reads those same child elements.
                    var layerStates = CollectLayerStates(service);
                    IXmlElement wmsLayers = null;

                    // A service gets a new layers element here only if it has at least one of the
                    // two old lists, so a run on an already merged file changes nothing.
                    if (service.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_VISIBLE_LAYERS) || service.HasChildByName(QueryableLayersElement))
                    {
                        service.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_VISIBLE_LAYERS);
                        service.RemoveChilden(QueryableLayersElement);
                        wmsLayers = databaseToTransform.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_WMS_LAYERS, service, true, BralemexSchema.GetNewGeneratedId, true);

                        foreach (var layerState in layerStates)
                        {
                            // Each merged layer becomes one child element that always carries its
                            // id, while the visible and queryable flags are written only when
                            // true.
                            var wmsLayer = databaseToTransform.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_WMS_LAYER, wmsLayers, true, BralemexSchema.GetNewGeneratedId, false);
                            wmsLayer.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_LAYER_ID, layerState.LayerId, false);
                            if (layerState.Visible)
                            {
                                wmsLayer.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_LAYER_VISIBLE, PayloadDecoder.GB(), false);
                            }
                            if (layerState.Queryable)
                            {
                                wmsLayer.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_LAYER_QUERYABLE, PayloadDecoder.FT(), false);
                            }
                        }
                        result.HasChanges = true;
                    }

                    if (service.HasAttribute(ListedLayersOnlyAttribute))
                    {
                        // When a service has the attribute but no old lists, a layers element is
                        // created just to hold the setting, so it may have no layer children.
                        if (wmsLayers == null)
                        {
                            wmsLayers = databaseToTransform.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_WMS_LAYERS, service, true, BralemexSchema.GetNewGeneratedId, true);
                        }

                        // A value that does not parse as a bool is dropped, yet the attribute is
                        // still removed below and the service counts as changed.
                        if (bool.TryParse(service.GetAttribute(ListedLayersOnlyAttribute, false), out bool listedLayersOnly))
                        {
                            wmsLayers.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_LAYERS_TOC_VISIBLE_LISTED_LAYERS_ONLY, listedLayersOnly);
                        }
                        service.RemoveAttribute(ListedLayersOnlyAttribute);
                        result.HasChanges = true;
                    }
                }
            }

            // One info message is added per run, however many services changed.
            if (result.HasChanges)
            {
                result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, GlobalisationHelper.LocaliseString(PayloadDecoder.KK())));
            }
            return result;
        }

        /// <summary>
        /// Unlike TransformToNew, this query checks neither the trigger nor the project type.
        /// </summary>
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var serviceElements = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(
                BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL_MAPSERVICE_REFERENCE_WMS + PayloadDecoder.KJ() +
                BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS_MAPSERVICE_REFERENCE_WMS, null);

            // A service that has only the listed-layers-only attribute does not make this request
            // a backup.
            if (serviceElements.Any(service => service.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_VISIBLE_LAYERS) || service.HasChildByName(QueryableLayersElement)))
            {
                return new[] { new ConfigurationTransformerNeededBackupResult(databaseToTransform, PayloadDecoder.Kj()) }.ToList();
            }
            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        /// <summary>
        /// Collects the visible and queryable layers of a service into one list of layers
        /// </summary>
        private List<WmsLayerState> CollectLayerStates(IXmlElement service)
        {
            // Keyed by layer name so that a layer in both lists yields a single entry. For
            // example, visible A, B and queryable B, C give A (visible), B (visible, queryable)
            // and C (visible, queryable).
            var layerStates = new Dictionary<string, WmsLayerState>();
            var visibleLayers = service.EvaluateXPath(BralemexSchemaConstants.ELEMENT_SEARCH_VISIBLE_LAYERS + PayloadDecoder.fi() + BralemexSchemaConstants.ELEMENT_SEARCH_VLAYER, null);
            var queryableLayers = service.EvaluateXPath(QueryableLayersElement + PayloadDecoder.Ki(), null);

            foreach (var visibleLayer in visibleLayers)
            {
                string layerId = visibleLayer.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_NAME, false);
                if (!layerStates.ContainsKey(layerId))
                {
                    // Repeated names in the visible list are kept once.
                    layerStates.Add(layerId, new WmsLayerState { LayerId = layerId, Visible = true, Queryable = false });
                }
            }

            foreach (var queryableLayer in queryableLayers)
            {
                string layerId = queryableLayer.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_NAME, false);
                if (layerStates.ContainsKey(layerId))
                {
                    layerStates[layerId].Queryable = true;
                }
                else
                {
                    // A layer found only in the queryable list is also marked visible.
                    layerStates.Add(layerId, new WmsLayerState { LayerId = layerId, Visible = true, Queryable = true });
                }
            }

            return layerStates.Values.ToList();
        }

        /// <summary>
        /// Holds the merged flags for one layer while its service is rewritten.
        /// </summary>
        private class WmsLayerState
        {
            public string LayerId { get; set; }

            public bool Visible { get; set; }

            public bool Queryable { get; set; }
        }
    }
}

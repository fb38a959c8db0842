/*
 * Converts feature-layer mappings in a project configuration into ordinary layer-mapping elements,
 * then repoints references that used the feature mapping id. TransformToNew and GetNeededBackup
 * both go through GetResult. The isChange flag decides whether the XML is edited or only
 * inspected, so the backup check runs the same search without touching the document. GetResult
 * first checks the XSD version, then moves the mapping nodes before rewriting the references. It
 * adds an info message naming the layer ids of the newly created mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Payloads;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.XmlModel;

namespace ConfigurationUpgrades
{
    internal class FeatureLayerMappingTransformer : IConfigurationTransformer
    {
        /// <summary>
        /// Runs the conversion for real; the result carries HasChanges and any info and warning
        /// messages.
        /// </summary>
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return GetResult(configuration, databaseToTransform, true);
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            // Dry run: with isChange false the helpers only set HasChanges, so a backup is
            // requested exactly when the real run would find something to convert.
            var result = GetResult(configuration, databaseToTransform, false);
            if (result.HasChanges)
            {
                List<ConfigurationTransformerNeededBackupResult> list = new List<ConfigurationTransformerNeededBackupResult>()
                {
                    new ConfigurationTransformerNeededBackupResult(databaseToTransform, PayloadDecoder.KQ())
                };

                return list;
            }
            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        private ConfigurationTransformerResult GetResult(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, bool isChange)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            BralemexSchemaGisServicesService bralemexSchemaGisServicesService = new BralemexSchemaGisServicesService();
            // XSD versions that don't use feature layers in layer mapping get an empty result,
            // which also means no backup is requested.
            if (!bralemexSchemaGisServicesService.IsUseFeatureLayersInLayerMapping(databaseToTransform.XsdVersionNumber))
            {
                return configurationTransformerResult;
            }

            var srcIds = MoveFeatureLayerMapping(databaseToTransform, configurationTransformerResult, isChange);
            DeleteRefFeatureLayerMapping(databaseToTransform, configurationTransformerResult, isChange);
            
            // Either helper can set HasChanges. srcIds holds the layer ids of created mappings,
            // joined with ", " for the message, and it stays empty in a dry run.
            if (configurationTransformerResult.HasChanges)
            {
                configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info,
                    string.Format(GlobalisationHelper.LocaliseString(
                        LocalisationResources.LocalisationResources.ConfigurationTransformerFeatureLayerMappingToLayerMappingV2_info),
                        string.Join(", ", srcIds.ToList()))));
            }


            return configurationTransformerResult;
        }

        private static void DeleteRefFeatureLayerMapping(IProjectConfiguration databaseToTransform, ConfigurationTransformerResult configurationTransformerResult, bool isChange)
        {
            List<string> srcIds = new List<string>();
            // Selects the nodes matched by an XPath built around the ref-feature-layer-id
            // attribute name. Each match counts as a change, even in a dry run.
            var refFeatureLayerMappingNodes = databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPath(PayloadDecoder.Jl() + BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING + PayloadDecoder.fn());
            foreach (var refFeatureLayerMappingNode in refFeatureLayerMappingNodes)
            {
                if (isChange)
                {
                    // Edit-layer elements lose the feature reference: the referenced layer id is
                    // resolved from the owning document and collected for the warning, then the
                    // attribute is dropped.
                    if (string.Equals(refFeatureLayerMappingNode.Name, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER))
                    {
                        var midAttribute = refFeatureLayerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING, false);
                        BralemexSchemaGisServicesService bralemexSchemaGisServicesService = new BralemexSchemaGisServicesService();
                        srcIds.Add(bralemexSchemaGisServicesService.GetLayerIdFromRefLayerId(refFeatureLayerMappingNode.OwnerDocument, midAttribute));

                        refFeatureLayerMappingNode.RemoveAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING);
                    }
                    else
                    {
                        // Any other element gets a ref-layer-id attribute holding the same value
                        // as its ref-feature-layer-id attribute.
                        refFeatureLayerMappingNode.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, refFeatureLayerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING, false), false);
                    }
                }

                configurationTransformerResult.HasChanges = true;
            }

            // Ids are collected only in the real run, so the warning appears only when edit-layer
            // references were removed. Duplicates collapse, and each id goes on its own line after
            // a prefix.
            if (srcIds.Count > 0)
            {
                configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning,
                    string.Format(GlobalisationHelper.LocaliseString(PayloadDecoder.KR()),
                        string.Join(Environment.NewLine, srcIds.Distinct().Select(o => PayloadDecoder.LW() + o)))));
            }
        }

        private static HashSet<string> MoveFeatureLayerMapping(IProjectConfiguration databaseToTransform, ConfigurationTransformerResult configurationTransformerResult, bool isChange)
        {
            HashSet<string> srcIds = new HashSet<string>();
            // Mapping elements sit in a feature-layer-id list under any child of the document
            // element.
            var layerMappingNodes = databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPath("*/" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING);
            foreach (var layerMappingNode in layerMappingNodes)
            {
                // Every match counts as a change, so the dry run reports it even if creating the
                // replacement later returns null.
                configurationTransformerResult.HasChanges = true;

                if (isChange)
                {
                    BralemexSchema bralemexSchema = databaseToTransform.BralemexSchema;
                    IXmlModel xmlModel = databaseToTransform.XmlModel;
                    string xsdVersionNumber = databaseToTransform.XsdVersionNumber;
                    string attributeRefMapId = layerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, false);
                    bool isVisible = true;
                    string layerId = layerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false);
                    bool isTable = layerMappingNode.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE) ?? false;
                    bool? enableCql = null;
                    bool? outFieldAllAttachments = null;
                    // The replacement is built from the old node's map-service reference, layer
                    // identifier and is-table flag (a missing flag means false). It is always
                    // visible, and the CQL and attachment options are left unset.
                    var newNode = bralemexSchema.CreateNewXmlLayerMappingsByServiceID(xmlModel, xsdVersionNumber, attributeRefMapId, isVisible, layerId, isTable, enableCql, outFieldAllAttachments);
                    // When no replacement is created, the old mapping is kept and its id is not
                    // reported.
                    if (newNode != null)
                    {
                        // Marks the new mapping as a feature layer and copies the old
                        // feature-layer-id mapping value into its layer-id mapping.
                        newNode.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE, true);
                        newNode.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING, layerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING, false), false);
                        // A node that is the last child takes its list element with it, so no
                        // empty list is left. For example, with two mappings in one list, the
                        // first is removed alone and the second then removes the list.
                        if (layerMappingNode.Parent.Children.Count <= 1)
                        {
                            layerMappingNode.Parent.RemoveFromParent();
                        }
                        else
                        {
                            layerMappingNode.RemoveFromParent();
                        }
                        // Reports the identifier read back from the new node, as the schema helper
                        // set it.
                        srcIds.Add(newNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false));
                    }
                }
            }

            return srcIds;
        }

    }
}

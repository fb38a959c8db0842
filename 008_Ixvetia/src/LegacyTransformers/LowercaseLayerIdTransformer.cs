/*
 * Lowercases the layer identifier of layer-id mappings. This happens only for XSD versions that
 * use feature layers in layer mapping, and only when the lowercase feature flag is on.
 * TransformToNew and GetNeededBackup both go through GetResult. The dry run sets HasChanges
 * without editing, so a backup is requested exactly when some identifier would be rewritten. No
 * messages are added.
 */
using System.Collections.Generic;
using Payloads;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;

namespace LegacyTransformers
{
    internal class LowercaseLayerIdTransformer : IConfigurationTransformer
    {
        private ConfigurationTransformerResult GetResult(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, bool isChange)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            if (!(new BralemexSchemaGisServicesService()).IsUseFeatureLayersInLayerMapping(databaseToTransform.XsdVersionNumber))
            {
                return configurationTransformerResult;
            }

            if (FeatureFlags.IsUseLowercaseLayerIds)
            {
                LowercaseLayerIds(databaseToTransform, configurationTransformerResult, isChange);
            }

            return configurationTransformerResult;
        }

        private static HashSet<string> LowercaseLayerIds(IProjectConfiguration databaseToTransform, ConfigurationTransformerResult configurationTransformerResult, bool isChange)
        {
            HashSet<string> srcIds = new HashSet<string>();
            // Mappings sit in a layer-id list under any child of the document element.
            var layerMappingNodes = databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPath("*/" + BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING);
            foreach (var layerMappingNode in layerMappingNodes)
            {
                string layerId = layerMappingNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false);
                // Missing or empty identifiers are skipped and never count as changes.
                if (!string.IsNullOrEmpty(layerId))
                {
                    // ToLower uses the current culture. For example, "Roads_A" differs from
                    // "roads_a", so it is marked as a change and, in the real run, replaced with
                    // "roads_a".
                    if (!string.Equals(layerId, layerId.ToLower()))
                    {
                        configurationTransformerResult.HasChanges = true;
                        if (isChange)
                        {
                            layerMappingNode.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, layerId.ToLower(), false);
                        }
                    }
                }
            }

            return srcIds;
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return GetResult(configuration, databaseToTransform, true);
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var result = GetResult(configuration, databaseToTransform, false);
            if (result.HasChanges)
            {
                // The backup description comes from the same PayloadDecoder.KQ() call that the
                // feature-layer mapping transformer uses.
                List<ConfigurationTransformerNeededBackupResult> list = new List<ConfigurationTransformerNeededBackupResult>()
                {
                    new ConfigurationTransformerNeededBackupResult(databaseToTransform, PayloadDecoder.KQ())
                };

                return list;
            }

            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}

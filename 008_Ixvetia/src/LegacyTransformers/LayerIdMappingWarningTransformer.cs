/*
 * Checks WO project configurations on open for layer id mappings and feature layer id mappings
 * that repeat the same layer identifier and map service reference. It adds a warning for each
 * repeated pair and never changes the document, so it needs no backup.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;
using Payloads;

namespace LegacyTransformers
{
    /// <summary>
    /// Warns about layer id mappings that occur more than once for the same layer and map service
    /// </summary>
    internal class LayerIdMappingWarningTransformer : IConfigurationTransformer
    {
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var result = new ConfigurationTransformerResult();
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return result;
            }

            if (trigger != TransformTrigger.ON_OPEN)
            {
                return result;
            }

            // If the internal element constant is null, the fallback name from PayloadDecoder.C()
            // is used instead.
            var rootElement = databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SEARCH_INTERNAL ?? PayloadDecoder.C(), null);

            // Each mapping kind gets its own dictionary, so a layer mapped once as a layer mapping
            // and once as a feature layer mapping is not reported.
            foreach (var mappingElementName in new[] { BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING })
            {
                var groupedElements = new Dictionary<string, List<IXmlElement>>();

                rootElement.EvaluateXPath(PayloadDecoder.Gt() + mappingElementName, null).ForEach(element =>
                {
                    // The key joins the layer identifier and the map service reference with
                    // PayloadDecoder separators. The same key also appears in the warning text.
                    var key = PayloadDecoder.LV() + element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false) + PayloadDecoder.Lv() + element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, false);
                    if (!groupedElements.ContainsKey(key))
                    {
                        groupedElements[key] = new List<IXmlElement>();
                    }
                    groupedElements[key].Add(rootElement);
                });

                // A group is reported once, no matter how many elements share its key beyond the
                // first two.
                groupedElements.Where(group => group.Value.Count > 1)
                    .ToList()
                    .ForEach(group => result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning,
                        string.Format(GlobalisationHelper.LocaliseString(PayloadDecoder.Lu()), group.Key))));
            }

            return result;
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}

/*
 * Renames grouped-layer elements in a WOProject configuration into layer-group elements when the
 * layer id mapping they reference is flagged as a group layer, and reports whether a backup is
 * needed first. GetNeededBackup and TransformToNew apply the same gates in the same order: project
 * type, then the ON_OPEN trigger, then HasListboxAnnotations. They also use the same per-node
 * test, so for an unchanged document a backup is requested exactly when TransformToNew would
 * rename at least one element. HasListboxAnnotations reads only the XSD model, while the other two
 * methods read the XML document and TransformToNew changes it.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.ConfigurationTransformer;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.XmlModel.ConfigurationTransformer._109
{
    /// <summary>
    /// 15.0 Conversion from ToOLvaulAct.xml mappingsannotation to layergroupexpansionannotation
    /// </summary>
    public class ConfigurationTransformerAnnotationToGroupLayer : IConfigurationTransformer
    {
       public ConfigurationTransformerAnnotationToGroupLayer() {}

        /// <summary>
        /// Returns either an empty list or a list with a single backup entry; it stops at the first
        /// grouped layer that would be renamed, because one backup covers the whole configuration.
        /// </summary>
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var ret = new List<ConfigurationTransformerNeededBackupResult>();

            // Other project types are never touched, so they never need a backup.
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return ret;
            }            

            // Only one time run this transformer  - not on new import/new project or save as
            if (trigger != TransformTrigger.ON_OPEN)
                return ret;

            // Only run if source=listbox exists
            if (!HasListboxAnnotations(databaseToTransform))
            {
                return ret;
            }

            var syn = new BralemexSchemaGisServicesService();
            // Each entry pairs a mapping id (Item1) with its mapping element (Item2); the list is
            // built once so every grouped layer can be matched against it without re-reading the
            // document.
            var allLayerIdMappings = syn.GetAllLayerIdMappingIds(databaseToTransform.XmlModel.XMLDocument);
            // Only grouped-layer elements directly under the grouped-layers tool element are
            // checked.
            var groupLayers = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(BralemexSchemaConstants.ELEMENT_XML_TOOL_GROUPEDLAYERS + "/"+ BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER);
            foreach (IXmlElement groupLayerNode in groupLayers)
            {
                string currentLayerIdMapping = groupLayerNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);

                // Proof empty
                if (string.IsNullOrEmpty(currentLayerIdMapping))
                    continue;

                // Find corresponding mapping layer in mapping file
                IXmlElement layerIdMapping = allLayerIdMappings.FirstOrDefault(x => string.Equals(x.Item1, currentLayerIdMapping, System.StringComparison.InvariantCultureIgnoreCase))?.Item2;
                // A reference to an id with no mapping entry is skipped rather than treated as an
                // error; ids are compared case-insensitively, so "Roads" matches "ROADS".
                if (layerIdMapping == null)
                {
                    continue;
                }

                // The result is nullable, and only an explicit true counts; false or null leaves
                // the node as it is.
                bool? isGrouplayer = BralemexSchemaGisServicesService.GetIsGroupLayerFromMapping(layerIdMapping, true);
                if (isGrouplayer == true)
                {
                    ret.Add(new ConfigurationTransformerNeededBackupResult(databaseToTransform, Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerAnnotationToGroupLayer_Transform_Backup));
                    return ret; // leave function on the first hit-only one back
                }
            }

            return ret;
        }
           
        /// <summary>
        /// Walks the same nodes as GetNeededBackup but does not stop at the first hit, so every
        /// qualifying grouped layer is renamed and each one gets its own message.
        /// </summary>
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult ret = new ConfigurationTransformerResult();

            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return ret;
            }

            // Only one time run this transformer  - not on new import/new project or save as
            if (trigger != TransformTrigger.ON_OPEN)
                return ret;

            // Only run if source=listbox exists
            if (!HasListboxAnnotations(databaseToTransform))
            {
                return ret;
            }

            var syn = new BralemexSchemaGisServicesService();
            var allLayerIdMappings = syn.GetAllLayerIdMappingIds(databaseToTransform.XmlModel.XMLDocument);
            var groupLayers = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(BralemexSchemaConstants.ELEMENT_XML_TOOL_GROUPEDLAYERS + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER);
            foreach (IXmlElement groupLayerNode in groupLayers)
            {
                string currentLayerIdMapping = groupLayerNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);

                // Proof empty
                if (string.IsNullOrEmpty(currentLayerIdMapping))
                    continue;

                // Find corresponding mapping layer in mapping file
                IXmlElement layerIdMapping = allLayerIdMappings.FirstOrDefault(x => string.Equals(x.Item1, currentLayerIdMapping, System.StringComparison.InvariantCultureIgnoreCase))?.Item2;
                if (layerIdMapping == null)
                {
                    continue;
                }
  
                bool? isGrouplayer = BralemexSchemaGisServicesService.GetIsGroupLayerFromMapping(layerIdMapping, true);
                if (isGrouplayer == true)
                {
                    var pos = groupLayerNode.GetPositionOfElementInParent();
                    // Only the element name changes; the node keeps its place and attributes,
                    // including the layer id mapping reference used in the message below.
                    groupLayerNode.ReplaceName(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP);

                    // A warning naming the mapping id is added for each renamed node, so renaming
                    // three nodes yields three messages with HasChanges set once.
                    ret.HasChanges = true;
                    ret.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning, string.Format(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerAnnotationToGroupLayer_Transform_Result, null), currentLayerIdMapping)));
                }
            }

            return ret;
        }

        /// <summary>
        /// Determine whether the configuration contains listbox annotations already (ie has transformer run or saved with BralemexTool 16.0)
        /// </summary>
        /// <param name="databaseToTransform"></param>
        /// <returns>True is yes</returns>
        private bool HasListboxAnnotations(IProjectConfiguration databaseToTransform)
        {
            // Annotations are structured as: <{groupedlayer}@layerid_mapping> 
            // Find a default attribute
            var groupedlayer = databaseToTransform.XsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER).OfType<SchemaElementNode>().FirstOrDefault(x => x.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER));
            // The attribute is looked up on the schema definition of the grouped-layer element,
            // not on any XML instance, so the result depends only on the loaded schema.
            var layerid_mapping = groupedlayer?.Attributes.FirstOrDefault(x => x.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));

            // The null-conditional chain folds a missing element, a missing attribute or a missing
            // annotation into false, and the method returns early.
            if (layerid_mapping?.GetAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_LISTBOX).Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_WITHOUT_ANNOTATION_LAYERS) != true)
            {
                return false;
            }

            // Find a group attribute
            var layerGroup = databaseToTransform.XsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP).OfType<SchemaElementNode>().FirstOrDefault(x => x.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP));
            // The layer-group element must carry its own listbox annotation on the same attribute;
            // both checks must pass, otherwise the renamed elements would have no matching
            // annotated definition.
            var layerid_mapping_group = layerGroup?.Attributes.FirstOrDefault(x => x.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));

            // As above, any missing link in the chain yields false rather than an exception.
            return layerid_mapping_group?.GetAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_LISTBOX).Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_GROUP_LAYERS) == true;
        }
    }
}

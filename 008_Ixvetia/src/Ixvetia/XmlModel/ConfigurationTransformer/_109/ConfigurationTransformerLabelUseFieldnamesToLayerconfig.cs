/*
 * Copies the value of the old use_fieldnames label setting into a new fieldnameinlabel attribute
 * when a WOProject configuration is opened. It does this twice on the same pattern: once from the
 * toc element onto the elements its path constant selects, and once from the grid element onto the
 * layer-id-mapping elements. In each case the copy runs only when the schema definition of the
 * source element no longer declares use_fieldnames. GetNeededBackup uses the same element lookups
 * and target lists to decide whether to request a single backup before TransformToNew writes.
 * Target elements that already specify fieldnameinlabel are filtered out, so a second run finds
 * nothing to change and requests no backup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.ConfigurationTransformer;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Transformer;

namespace Ixvetia.XmlModel.ConfigurationTransformer._109
{
    /// <summary>
    /// Transform multiselect from "use_fieldnames" to "fieldnameinlabel" attr  
    /// </summary>   
    public class ConfigurationTransformerLabelUseFieldnamesToLayerconfig : IConfigurationTransformer
    {
        /// <summary>
        /// Both names are compared with case-sensitive equality against schema attribute names and
        /// XML attribute names.
        /// </summary>
        private const string LABEL_SETTING_OLD = "use_fieldnames";
        private const string LABEL_SETTING_NEW = "fieldnameinlabel";

        public ConfigurationTransformerLabelUseFieldnamesToLayerconfig()
        {
        }

        /// <summary>
        /// Returns at most one backup entry; the default check runs first, and if it finds work the
        /// layer check is skipped.
        /// </summary>
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var ret = new List<ConfigurationTransformerNeededBackupResult>();

            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return ret;
            }

            // Only one time run this transformer  - not on on new improt/new project or save as
            if (trigger != TransformTrigger.ON_OPEN)
                return ret;

            // Default attribute backup check
            IXmlElement defaultLabelElement = this.getDefaultLabelXmlElement(databaseToTransform);
            SchemaElementNode defaultLabelElementSchemaNode = defaultLabelElement != null ? databaseToTransform.XsdModel.GetSchemaElementFromNode(defaultLabelElement) : null;
            // Both the toc element and its schema definition must exist; without either, this
            // check is skipped and the method falls through to the layer check.
            if (defaultLabelElement != null && defaultLabelElementSchemaNode != null)
            {
                // check if exist attribut label
                if (!(defaultLabelElementSchemaNode?.Attributes.Any(p => p.GetName().Equals(LABEL_SETTING_OLD)) == true))
                {
                    // A backup is only requested if at least one target element still lacks
                    // fieldnameinlabel, matching the condition under which TransformToNew could
                    // write.
                    if (getLabelElementsByAttritbuteLabel(databaseToTransform).Count > 0)
                    {
                        ret.Add(new ConfigurationTransformerNeededBackupResult(databaseToTransform, Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerLabelUseFieldnamesToLayerconfig_Transform_Backup));
                        return ret;
                    }
                }
            }

            // Layer attribute backup check
            IXmlElement layerToIdMappingLabelElement = this.getLayerToIdMappingLabelXmlElement(databaseToTransform);
            SchemaElementNode layerToIdMappingLabelElementSchemaNode = layerToIdMappingLabelElement != null ? databaseToTransform.XsdModel.GetSchemaElementFromNode(layerToIdMappingLabelElement) : null;
            if (layerToIdMappingLabelElement != null && layerToIdMappingLabelElementSchemaNode != null)
            {
                // check if exist attribut label
                if (!(layerToIdMappingLabelElementSchemaNode?.Attributes.Any(p => p.GetName().Equals(LABEL_SETTING_OLD)) == true))
                {
                    // Same rule as the default check, applied to the grid element and the
                    // layer-id-mapping targets.
                    if (getLabelElementsByLayerIdMappingAttritbuteLabel(databaseToTransform).Count > 0)
                    {
                        ret.Add(new ConfigurationTransformerNeededBackupResult(databaseToTransform, Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerLabelUseFieldnamesToLayerconfig_Transform_Backup));
                        return ret;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Runs both copies independently; each one sets HasChanges and adds its own info message
        /// only when it wrote at least one attribute.
        /// </summary>
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult ret = new ConfigurationTransformerResult();

            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return ret;
            }

            // Only one time run this transformer  - not on on new improt/new project or save as
            if (trigger != TransformTrigger.ON_OPEN)
                return ret;

            // Default attribut
            IXmlElement defaultLabelElement = this.getDefaultLabelXmlElement(databaseToTransform);
            SchemaElementNode defaultLabelElementSchemaNode = defaultLabelElement != null ? databaseToTransform.XsdModel.GetSchemaElementFromNode(defaultLabelElement) : null;
            // Unlike in GetNeededBackup, a missing toc element or schema node also passes here;
            // the old value is then null, TryParse fails, and nothing is written.
            if (defaultLabelElementSchemaNode?.Attributes.Any(p => p.GetName().Equals(LABEL_SETTING_OLD)) != true)
            {
                // Get old label value
                string defaultLabelOldValue = defaultLabelElement?.Attributes.FirstOrDefault(at => at.Name == LABEL_SETTING_OLD)?.Value;
                // The value applied to every target comes from the toc element alone, not from
                // each target's own use_fieldnames attribute.
                List<IXmlElement> labelElementsByAttritbuteLabel = this.getLabelElementsByAttritbuteLabel(databaseToTransform);
                // Label transform -> check if label element exist   
                if (labelElementsByAttritbuteLabel.Count > 0)
                {
                    bool labelValue;
                    int labelCount = 0;
                    // Only "true" or "false" in any letter case parse. For example,
                    // use_fieldnames="True" with three targets writes fieldnameinlabel true three
                    // times and reports 3, while "yes" parses to nothing, leaves labelCount at 0
                    // and adds no message.
                    if (bool.TryParse(defaultLabelOldValue, out labelValue))
                    {
                        foreach (IXmlElement labelElement in labelElementsByAttritbuteLabel)
                        {
                            labelElement.SetAttribute(LABEL_SETTING_NEW, labelValue);
                            labelCount++;
                        }
                    }

                    // A count of zero means either no targets or an unparsable old value; in both
                    // cases the result stays unchanged.
                    if (labelCount > 0)
                    {
                        ret.HasChanges = true;
                        ret.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info ,String.Format(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerLabelUseFieldnamesToLayerconfig_Transform_Default_Result, null), labelCount)));
                    }
                }
            }


            // Layer attribut - only if exist XmlElement with attribut
            IXmlElement layerToIdMappingLabelElement = this.getLayerToIdMappingLabelXmlElement(databaseToTransform);
            SchemaElementNode layerToIdMappingLabelElementSchemaNode = layerToIdMappingLabelElement != null ? databaseToTransform.XsdModel.GetSchemaElementFromNode(layerToIdMappingLabelElement) : null;
            // Same fall-through as the default block: a missing grid element or schema node leaves
            // a null old value, which then fails to parse.
            if (layerToIdMappingLabelElementSchemaNode?.Attributes.Any(p => p.GetName().Equals(LABEL_SETTING_OLD)) != true)
            {
                // Get old label value
                string layerTolIdMappingOldLabelValue = layerToIdMappingLabelElement?.Attributes.FirstOrDefault(at => at.Name == LABEL_SETTING_OLD)?.Value;
                List<IXmlElement> labelElementsByLayerIdMappingAttritbuteLabel = this.getLabelElementsByLayerIdMappingAttritbuteLabel(databaseToTransform);
                // Label transform -> check if label element exist  
                if (labelElementsByLayerIdMappingAttritbuteLabel.Count > 0)
                {
                    bool labelValue;
                    int labelCount = 0;
                    // The grid element's use_fieldnames value is copied to every layer-id-mapping
                    // target, and the count is reported with the layer-mapping message.
                    if (bool.TryParse(layerTolIdMappingOldLabelValue, out labelValue))
                    {
                        foreach (IXmlElement labelElement in labelElementsByLayerIdMappingAttritbuteLabel)
                        {
                            labelElement.SetAttribute(LABEL_SETTING_NEW, labelValue);
                            labelCount++;
                        }
                    }

                    if (labelCount > 0)
                    {
                        ret.HasChanges = true;
                        ret.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, String.Format(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Ixvetia_XmlModel_Properties_Resources.v109_ConfigurationTransformerLabelUseFieldnamesToLayerconfig_Transform_LayerMapping_Result, null), labelCount)));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Get label XmlElement for default attributes
        /// Exist only "label"
        /// </summary>
        /// <param name="d">IProjectConfiguration</param>
        /// <returns></returns>
        private IXmlElement getDefaultLabelXmlElement(IProjectConfiguration d)
        {
            // Basic attributes
            // <toc start_visible="true" available="true" angle="0" use_fieldnames="true"  
            List<IXmlElement> nodes = d.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.ConfigurationTransformer.v20170706.v364.v2.BralemexSchemaConstants.PATH_TO_TOC, null);
            // Returns null when the path matches nothing or the evaluation itself returns null;
            // only the first match is used.
            return nodes?.FirstOrDefault();
        }

        /// <summary>
        /// Get label XmlElement for layertoidmapping attributes
        /// Exist "dateformat", "commaseperated", "fieldinlabel", "label_fields"
        /// </summary>
        /// <param name="d">IProjectConfiguration</param>
        /// <returns></returns>
        private IXmlElement getLayerToIdMappingLabelXmlElement(IProjectConfiguration d)
        {
            // Layer attributes
            // <grid logic_operator="2" angle="0" dateformat="true" commaseperated="false" fieldinlabel="false" label_fields=""
            List<IXmlElement> nodes = d.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.ConfigurationTransformer.v20170706.v364.v2.BralemexSchemaConstants.PATH_TO_TOOL_GID, null);
            // Same first-match-or-null rule as the toc lookup.
            return nodes?.FirstOrDefault();
        }

        /// <summary>
        /// Get all element which contains the label attribute 'use_fieldnames'
        /// </summary>
        /// <param name="d">IProjectConfiguration</param>
        /// <returns></returns>
        private List<IXmlElement> getLabelElementsByAttritbuteLabel(IProjectConfiguration d)
        {
            // An element is kept when its fieldnameinlabel node is missing or not marked
            // Specified. A null evaluation result becomes an empty list, so callers can always
            // read Count.
            return d.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.ConfigurationTransformer.v20170706.v364.v2.BralemexSchemaConstants.PATH_TO_TOC_AND_CHILDREN_ATTRIBUTE_USE_FIELDNAMES, null)?.Where(p => p.GetAttributeNode(LABEL_SETTING_NEW)?.Specified != true).ToList() ?? new List<IXmlElement>();
        }

        /// <summary>
        /// Get all element which contains the mapping attribute 'use_fieldnames'
        /// </summary>
        /// <param name="d">IProjectConfiguration</param>
        /// <returns></returns>
        private List<IXmlElement> getLabelElementsByLayerIdMappingAttritbuteLabel(IProjectConfiguration d)
        {
            // Same filter and empty-list fallback as the toc targets, applied to the
            // layer-id-mapping path.
            return d.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.ConfigurationTransformer.v20170706.v364.v2.BralemexSchemaConstants.PATH_TO_LAYERIDMAPPING_GRID_ATTRIBUTE_USE_FIELDNAMES, null)?.Where(p => p.GetAttributeNode(LABEL_SETTING_NEW)?.Specified != true).ToList() ?? new List<IXmlElement>();
        }
    }
}

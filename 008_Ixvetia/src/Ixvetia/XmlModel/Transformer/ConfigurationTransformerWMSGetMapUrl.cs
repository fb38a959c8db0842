/*
 * Replaces the GetMap URL attribute on WMS map-service references with a visible-layers element
 * holding one layer entry per name parsed from that URL. The conversion runs only when a WO
 * project is opened. The backup check, however, asks for a backup whenever any such reference
 * carries the attribute, regardless of trigger or project type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Transformer
{
    public class ConfigurationTransformerWMSGetMapUrl : IConfigurationTransformer
    {
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration,
            IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var referenceWmss = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(
                BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL_MAPSERVICE_REFERENCE_WMS);
            // The backup check only looks for the attribute and does not parse it, so a URL that
            // yields no names still requests a backup.
            bool isTransform = referenceWmss.Any(o => o.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_GETMAP_URL));
            if (isTransform)
            {
                List<ConfigurationTransformerNeededBackupResult> list = new List<ConfigurationTransformerNeededBackupResult>()
                {
                    new ConfigurationTransformerNeededBackupResult(databaseToTransform,
                        LocalisationResources.LocalisationResources.ConfigurationTransformerWMSGetMapUrl_restored_backup)
                };

                return list;
            }

            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        public static List<string> GetNamesFromCsvString(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return new List<string>();
            }

            // Matches a single-quoted value after name=, with optional whitespace around the
            // equals sign. The class admits only lowercase letters, digits and a few punctuation
            // characters, including the comma, so an uppercase letter or a space inside the quotes
            // makes the match fail.
            string rex = @"name\s*=\s*'([a-z0-9-_,.]*)'";

            MatchCollection matches = Regex.Matches(content, rex);
            // Exactly one match is required; none or several give an empty list. For example,
            // "name='a,b,,a'" yields the group "a,b,,a", which splits into a, b, an empty entry
            // and a, then is filtered and deduplicated to a and b.
            if (matches.Count == 1 && matches[0].Groups.Count == 2)
            {
                return matches[0].Groups[1].Value.Split(new char[] { ',' })
                    .Where(o => !string.IsNullOrEmpty(o))
                    .Distinct().ToList();
            }

            return new List<string>();
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform,
            TransformTrigger trigger)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            if (trigger != TransformTrigger.ON_OPEN)
            {
                return configurationTransformerResult;
            }

            if (databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.WOProject)
            {
                foreach (IXmlElement referenceWmss in databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(
                             BralemexSchemaConstants
                                 .ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL_MAPSERVICE_REFERENCE_WMS).Where(o =>
                             o.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_GETMAP_URL)))
                {
                    var nameFromGetMap = GetNamesFromCsvString(referenceWmss.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_GETMAP_URL, false));

                    List<string> allList = new List<string>();
                    allList.AddRange(nameFromGetMap);
                    // When no names are parsed, the reference keeps its attribute and counts as
                    // unchanged.
                    if (allList.Count > 0)
                    {
                        // A visible-layers element is added under the reference, then one vlayer
                        // child per name carrying that name. The ids come from the schema's
                        // generated-id function.
                        var visableLayersNode = databaseToTransform.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_VISIBLE_LAYERS, referenceWmss, true, BralemexSchema.GetNewGeneratedId, true);
                        allList.ForEach(o=>databaseToTransform.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_VLAYER, visableLayersNode, true, BralemexSchema.GetNewGeneratedId, false).SetAttribute(BralemexSchemaConstants.ATTRIBUTE_NAME, o, false));
                        // The attribute is removed only after the names have been copied into
                        // child elements.
                        referenceWmss.RemoveAttribute(BralemexSchemaConstants.ATTRIBUTE_WMS_GETMAP_URL);
                        configurationTransformerResult.HasChanges = true;
                    }
                }
            }

            // One info message is added for the whole run, however many references were converted.
            if (configurationTransformerResult.HasChanges)
            {
                configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info,
                    GlobalisationHelper.LocaliseString(
                        LocalisationResources.LocalisationResources.ConfigurationTransformerWMSGetMapUrl_info)));
            }

            return configurationTransformerResult;
        }
    }
}

/*
 * When an application configuration or WO project is saved, generates row ids across the whole XML
 * tree from the document element, guided by the XSD model. It reports no change and no message,
 * and it never asks for a backup. Its effect therefore shows only in the saved document.
 */
using System.Collections.Generic;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;

namespace LegacyTransformers
{
    internal class RowIdGenerationTransformer : IConfigurationTransformer
    {
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.ApplicationConfiguration
                && databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return configurationTransformerResult;
            }

            if (trigger != TransformTrigger.ON_SAVE)
            {
                return configurationTransformerResult;
            }

            // Recursion starts at the document element, with 0 as the initial argument.
            new BralemexSchemaRowIdService().GenerateRowIdsRecursive(databaseToTransform.XsdModel, databaseToTransform.XmlModel.XMLDocument.DocumentElement, 0);
            return configurationTransformerResult;
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}

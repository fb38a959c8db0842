/*
 * For WO projects, recomputes the normalised server URL of every node that carries the
 * normalised-server attribute, and overwrites stored values that differ. TransformToNew and
 * GetNeededBackup both go through GetResult. In the dry run nothing is written, but HasChanges is
 * still set from the same comparison, so a backup is requested exactly when a value would change.
 * The warning lists the old values.
 */
using System.Collections.Generic;
using System.Linq;
using Payloads;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Transformer
{
    public class ConfigurationTransformerEnforceUrlNormalisedLower : IConfigurationTransformer
    {
        private ConfigurationTransformerResult GetResult(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, bool isChange)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            // Other configuration types are left alone and never need a backup.
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return configurationTransformerResult;
            }

            List<string> logList = new List<string>();
            var servicesSReferenceCnlist = databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPath(PayloadDecoder.Jl() + BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED + PayloadDecoder.fn());
            foreach (var servicesSReferenceCn in servicesSReferenceCnlist)
            {
                string currentValue = servicesSReferenceCn.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, false);

                BralemexSchemaGisServicesService bralemexSchemaGisServicesService = new BralemexSchemaGisServicesService();
                // A new service instance for each node computes the expected value from the node
                // itself.
                string generatedUrl = bralemexSchemaGisServicesService.GenerateNormalisedUrl(servicesSReferenceCn);

                // The comparison is ordinal and case-sensitive, so a stored value that differs
                // from the generated one only in letter case still counts as a change. Two nulls
                // count as equal.
                bool hasChange = !string.Equals(generatedUrl, currentValue);
                if (hasChange)
                {
                    if (isChange)
                    {
                        servicesSReferenceCn.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, generatedUrl, false);
                    }
                    // The old value is logged, not the new one, in both modes.
                    logList.Add(currentValue);
                }
                
            }

            // HasChanges depends only on the log, so it is the same in both modes. For example,
            // two outdated nodes give one warning listing both old values separated by a comma.
            if (logList.Count > 0)
            {
                configurationTransformerResult.HasChanges = true;
                configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning,
                    string.Format(GlobalisationHelper.LocaliseString(
                        LocalisationResources.LocalisationResources.ConfigurationTransformerEnforceUrlNormalisedLower_log),
                        string.Join(", ", logList))));
            }
            
            return configurationTransformerResult;
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform,
            TransformTrigger trigger)
        {
            return GetResult(configuration, databaseToTransform, true);
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration,
            IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            var result = GetResult(configuration, databaseToTransform, false);
            if (result.HasChanges)
            {
                List<ConfigurationTransformerNeededBackupResult> list = new List<ConfigurationTransformerNeededBackupResult>()
                {
                    new ConfigurationTransformerNeededBackupResult(databaseToTransform,
                        LocalisationResources.LocalisationResources.ConfigurationTransformerEnforceUrlNormalisedLower_restored_backup)
                };

                return list;
            }

            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}

/*
 * Runs a list of child transformers as one transformer, and since a collection is itself a
 * transformer, collections can be nested. Children run in list order on the same configuration, so
 * each sees the changes of the ones before it; HasChanges is true if any child reports it, and
 * messages are appended in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;

namespace Ixvetia.XmlModel.Transformer
{
    public abstract class ConfigurationTransformerCollection : IConfigurationTransformer
    {
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            List<ConfigurationTransformerNeededBackupResult> result = new List<ConfigurationTransformerNeededBackupResult>();

            GetTransformerCollection().ToList().ForEach((t) => result.AddRange(t.GetNeededBackup(configuration, databaseToTransform, trigger)));

            // Backups sharing both name and absolute path are merged into one, keeping the first
            // occurrence.
            return result.DistinctBy((t) => new Tuple<string, string>(t.BackupName, t.ProjectConfiguration.AbsolutePath)).ToList();
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();

            foreach (IConfigurationTransformer transformer in GetTransformerCollection())
            {
                ConfigurationTransformerResult r = transformer.TransformToNew(configuration, databaseToTransform, trigger);
                if (r.HasChanges) result.HasChanges = true;
                result.Messages.AddRange(r.Messages);
            }

            return result;
        }

        public abstract IList<IConfigurationTransformer> GetTransformerCollection();

    }
}

/*
 * Declares a transformer that brings a project configuration to a new form under a configuration
 * profile, and a query for the backups that the same transformation calls for. Each call names its
 * trigger: validate all, save or open. Transformer messages are classed as warning, error or info.
 */
using Ixvetia.Shared;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlDifference.Model;
using Ixvetia.Shared;
using System.Collections.Generic;

namespace Ixvetia.XmlModel.Transformer
{
    public enum ConfigurationTransformerMessageType
    {
        Warning,
        Error,
        Info,
    }

    public interface IConfigurationTransformer
    {
        ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger);

        List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(Ixvetia.Shared.ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger);

    }
    public enum TransformTrigger
    {
        ON_VALIDATE_ALL,
        ON_SAVE,
        ON_OPEN
    }
}

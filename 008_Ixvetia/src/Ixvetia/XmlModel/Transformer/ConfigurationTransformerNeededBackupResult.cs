/*
 * Pairs a project configuration with the name of a backup it needs;
 * ConfigurationTransformerCollection merges entries that share this name and the configuration's
 * absolute path.
 */
namespace Ixvetia.XmlModel.Transformer
{
    public class ConfigurationTransformerNeededBackupResult
    {
        private string backupName;

        private IProjectConfiguration projectConfiguration;

        public ConfigurationTransformerNeededBackupResult(IProjectConfiguration projectConfiguration, string backupName)
        {
            this.ProjectConfiguration = projectConfiguration;
            this.BackupName = backupName;
        }

        public string BackupName { get => backupName; set => backupName = value; }

        public IProjectConfiguration ProjectConfiguration { get => projectConfiguration; set => projectConfiguration = value; }
    }
}

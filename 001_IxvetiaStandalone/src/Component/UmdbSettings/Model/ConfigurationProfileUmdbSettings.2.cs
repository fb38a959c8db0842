/*
 * Plain holder for user-management database connection settings behind
 * IConfigurationProfileUmdbSettings; its two read-only properties are computed again on every
 * read.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;


namespace Ixvetia.Standalone.Component.UmdbSettings.Model
{
    public class ConfigurationProfileUmdbSettings : IConfigurationProfileUmdbSettings
    {
        public bool IsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }
        public bool IsUMSynchronised { get; set; }
        public string UMNameOrSchemaName { get; set; }
        public string UMPassword { get; set; }
        /// <summary>
        /// Decrypts the stored UMPassword through ConfigurationProfile on each access, so it is
        /// never cached here.
        /// </summary>
        public string UMPasswordDecrypted
        {
            get
            {
                return ConfigurationProfile.DecryptUmdbPassword(UMPassword);
            }
        }
        
        public string UMServerFileOrTNS { get; set; }
        /// <summary>
        /// Parsed from UMDBTypeString by the helper on each read; nullable, so an unmatched string
        /// can yield null.
        /// </summary>
        public UmDbType? UMDBType
        {
            get
            {
                return UmDbTypeHelper.StringToUmDbType(UMDBTypeString);
            }
        }
        public string UMDBTypeString { get; set; }
        public string UMUsername { get; set; }
        public bool IsDebugMode { get; set; }
        public string XsdVersionNumber { get; set; }
    }
}

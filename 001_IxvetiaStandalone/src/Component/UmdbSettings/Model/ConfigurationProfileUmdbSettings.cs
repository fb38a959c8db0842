/*
 * Plain holder for the connection settings of a user-management database. Its two computed members
 * are derived on every read: UMPasswordDecrypted decrypts the stored UMPassword through
 * ConfigurationProfile, and UMDBType parses UMDBTypeString. Setting the string or the password
 * therefore changes them at once.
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
        public string UMPasswordDecrypted => ConfigurationProfile.DecryptUmdbPassword(UMPassword);
        public string UMServerFileOrTNS { get; set; }
        public UmDbType? UMDBType => UmDbTypeHelper.StringToUmDbType(UMDBTypeString);
        public string UMDBTypeString { get; set; }
        public string UMUsername { get; set; }
        public bool IsDebugMode { get; set; }
        public string XsdVersionNumber { get; set; }
    }
}

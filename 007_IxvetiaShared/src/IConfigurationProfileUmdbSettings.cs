/*
 * User-management database settings: credentials, server location and a type exposed twice, as a
 * settable string and as a read-only nullable UmDbType, plus read-only debug and XSD values.
 */
using Ixvetia.Shared.Enums;

namespace Ixvetia.Shared
{
	public interface IConfigurationProfileUmdbSettings
	{
		bool IsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }
		bool IsUMSynchronised { get; set; }
		string UMNameOrSchemaName { get; set; }
		string UMPassword { get; set; }
		string UMPasswordDecrypted { get; }
		string UMServerFileOrTNS { get; set; }
		UmDbType? UMDBType { get; }
		string UMDBTypeString { get; set; }
		string UMUsername { get; set; }
		bool IsDebugMode { get; }
		string XsdVersionNumber { get; }
	}
}

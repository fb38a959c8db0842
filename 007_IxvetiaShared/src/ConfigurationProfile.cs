/*
 * Holds one named settings profile that Json.NET reads and writes in opt-in mode, so only members
 * marked JsonProperty reach the file, and missing ones are filled from their DefaultValue on load
 * through the normal setters. Many of those setters also push a converted TimeSpan or flag into
 * static Configuration or FeatureFlags members, so loading or editing any profile changes
 * process-wide timing for all code that reads them. Derived getters build file paths, REST and
 * website URLs from stored values, and route user-management database settings to the per-database
 * fields chosen by UMDBTypeString. SetDefaultConfiguration builds a fresh profile from an embedded
 * resource, and AddProjectToRecentProjects keeps a most-recent-first list in memory and in a
 * reloaded copy that it saves again through Configuration.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;

namespace Ixvetia.Shared {

    /// <summary>
    /// Opt-in mode means a member is written to or read from JSON only when it carries
    /// JsonProperty; properties here without it, such as the computed paths and URLs, the access
    /// token fields and XsdVersionNumber, exist only in memory.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ConfigurationProfile : IConfigurationProfileUmdbSettings, IConfigurationProfileServiceSettings {

        /// <summary>
        /// Not marked JsonProperty, so the profile name is never part of the JSON itself; it starts
        /// as Configuration.DefaultProfileName, appears in ToString and is joined with
        /// Configuration.ConfigProfileExtension in AddProjectToRecentProjects to locate this
        /// profile's file.
        /// </summary>
        [NonSerialized]
        public string Name = Configuration.DefaultProfileName;

        /// <summary>
        /// Created in the constructor with a reference back to this profile, so every instance,
        /// including each one Json.NET builds through the parameterless constructor, gets its own
        /// license service; the property below exposes it read-only.
        /// </summary>
        private WoLicense.ILicenseService licenseService;
        public WoLicense.ILicenseService LicenseService { get { return licenseService; } }

        /// <summary>
        /// The field starts at 4, but only the setter updates Configuration.TimeOutWCFClient, so
        /// the static value changes when Json.NET or a caller assigns the property, not on
        /// construction.
        /// </summary>
        private int _TimeOutWCFClient = 4;
        /// <summary>
        /// DefaultValueHandling.Populate makes Json.NET assign the DefaultValue through the setter
        /// when the member is missing from the file, so every load runs the setter either way.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(4)]
        public int TimeOutWCFClient {
            get { return _TimeOutWCFClient; }
            set {
                _TimeOutWCFClient = value;
                // The value is in seconds: 4 becomes a four-second TimeSpan in the static
                // Configuration.TimeOutWCFClient, which is shared by every profile instance, so
                // the last assignment on any profile wins.
                Configuration.TimeOutWCFClient = TimeSpan.FromSeconds(value);
            }
        }

        private int _TimeOutWCFClientServerManager = 5;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(5)]
        public int TimeOutWCFClientServerManager {
            get { return _TimeOutWCFClientServerManager; }
            set {
                _TimeOutWCFClientServerManager = value;
                // Unlike TimeOutWCFClient this one is in minutes: the default 5 becomes a
                // five-minute TimeSpan in Configuration.TimeOutWCFClientServerManager.
                Configuration.TimeOutWCFClientServerManager = TimeSpan.FromMinutes(value);
            }
        }

        private string _WOProjectPath;
        /// <summary>
        /// A profile file lacking this member gets the DefaultValue path on load;
        /// SetDefaultConfiguration blanks it when that directory does not exist. An empty or null
        /// value makes both derived configuration paths below return null.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(@"C:\Tomcat\webapps\WebOffice\WEB - INF\classes\configuration\projects")]
        public string WOProjectPath {
            get { return _WOProjectPath; }
            set { _WOProjectPath = value; }
        }

        private string _WOApplicationConfigurationPath;
        public string WOApplicationConfigurationPath {
            // An explicitly assigned path wins; while the field is null the path is recomputed on
            // each read from WOProjectPath, Configuration.ProjPerformanceFolderRelative and
            // WOApplicationConfigurationFileName, with no existence check and no caching. The
            // value is not serialized, so after a reload it is derived again, and assigning null
            // restores the derived behaviour.
            get {
                if (_WOApplicationConfigurationPath == null) {
                    if (string.IsNullOrEmpty(WOProjectPath))
                        return null;
                    return Path.Combine(WOProjectPath, Configuration.ProjPerformanceFolderRelative, WOApplicationConfigurationFileName);
                }
                return _WOApplicationConfigurationPath;
            }
            set { _WOApplicationConfigurationPath = value; }
        }

        private string _MobilePlusProjectPath;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string MobilePlusProjectPath {
            get { return _MobilePlusProjectPath; }
            set { _MobilePlusProjectPath = value; }
        }

        /// <summary>
        /// Neither the token nor its companion time value carries JsonProperty, so both are lost
        /// when the profile is saved and reloaded.
        /// </summary>
        private string _CurrentWebOfficeRestAccessToken;
        public string CurrentWebOfficeRestAccessToken {
            get { return _CurrentWebOfficeRestAccessToken; }
            set { _CurrentWebOfficeRestAccessToken = value; }
        }

        private long _CurrentWebOfficeRestAccessTokenTimeMs;
        public long CurrentWebOfficeRestAccessTokenTimeMs {
            get { return _CurrentWebOfficeRestAccessTokenTimeMs; }
            set { _CurrentWebOfficeRestAccessTokenTimeMs = value; }
        }

        private int _TimeOutWCFClientRestApi = 100;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(100)]
        public int TimeOutWCFClientRestApi {
            get { return _TimeOutWCFClientRestApi; }
            set {
                _TimeOutWCFClientRestApi = value;
                // Seconds: the default 100 gives a 100-second TimeSpan in
                // Configuration.TimeOutWCFClientRestApi.
                Configuration.TimeOutWCFClientRestApi = TimeSpan.FromSeconds(value);
            }
        }

        private int _TimeOutWCFClientDiscovery = 3500;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(3500)]
        public int TimeOutWCFClientDiscovery {
            get { return _TimeOutWCFClientDiscovery; }
            set {
                _TimeOutWCFClientDiscovery = value;
                // Milliseconds, unlike the neighbouring timeouts: the default 3500 becomes 3.5
                // seconds in Configuration.WcfClientDiscoveryTimeout.
                Configuration.WcfClientDiscoveryTimeout = TimeSpan.FromMilliseconds(value);
            }
        }

        /// <summary>
        /// Backing value for WOEsriProxyConfigurationPath; without JsonProperty it is not saved,
        /// and the getter ignores it whenever the file it names cannot be read.
        /// </summary>
        public string _WOEsriProxyConfigurationPath;
        public string WOEsriProxyConfigurationPath {
            get {
                // Resolution order: the assigned path if it is set and readable; otherwise, given
                // a project path, the file in the performance folder if readable; otherwise the
                // file in the default folder, returned without a readability check. For example,
                // with no assigned path and only the default-folder copy present, the fallback on
                // the default folder is taken. Each read touches the file system again.
                if (_WOEsriProxyConfigurationPath == null ||  !Helper.FileHelper.CheckFileAccessReadAlsoUncPaths(_WOEsriProxyConfigurationPath)) {
                    // Without a project path no candidate can be built, so the property yields
                    // null even when an assigned but unreadable path exists.
                    if (string.IsNullOrEmpty(WOProjectPath))
                        return null;
                    var p = Path.Combine(WOProjectPath, Configuration.ProjPerformanceFolderRelative, WOEsriProxyConfigurationFileName);

                    if (!Helper.FileHelper.CheckFileAccessReadAlsoUncPaths(p)) {
                        p = Path.Combine(WOProjectPath, Configuration.ProjDefaultFolderRelative, WOEsriProxyConfigurationFileName);
                    }
                    return p;
                }
                return _WOEsriProxyConfigurationPath;
            }
            set { _WOEsriProxyConfigurationPath = value; }
        }

        /// <summary>
        /// Holds a directory, not a file; PlanningInformationConfigurationFile appends the fixed
        /// file name to it.
        /// </summary>
        private string _PlanningInformationConfigurationPath;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string PlanningInformationConfigurationPath {
            get { return _PlanningInformationConfigurationPath; }
            set { _PlanningInformationConfigurationPath = value; }
        }

        /// <summary>
        /// These static readonly names are computed once from ErrorMessages when the class is first
        /// initialized, so later changes on that side are not picked up.
        /// </summary>
        public static readonly string WOApplicationConfigurationFileName = ErrorMessages.GetApplicationConfigurationFileName();

        public static readonly string WOEsriProxyConfigurationFileName = ErrorMessages.GetEsriProxyConfigurationFileName();

        public static readonly string MobilePlusConfigurationFileExtension = ErrorMessages.GetMobilePlusConfigurationFileExtension();

        /// <summary>
        /// Unlike the other names this one is a literal; it is the file
        /// PlanningInformationConfigurationFile looks for.
        /// </summary>
        public static readonly string PlanningInformationConfigurationFileName = "PlanningInformationConfiguration.xml";

        public static readonly string PlanningInformationSchemaFileName = ErrorMessages.GetPlanningInformationSchemaFileName();

        public string PlanningInformationConfigurationFile {
            // Returns the full file path only when PlanningInformationConfigurationPath is set and
            // the combined file can be read; a missing directory setting, a missing file or an
            // unreadable one all give null, so callers test for null rather than catching file
            // errors.
            get {
                if (PlanningInformationConfigurationPath != null) {
                    var p = Path.Combine(PlanningInformationConfigurationPath, PlanningInformationConfigurationFileName);
                    if (Helper.FileHelper.CheckFileAccessReadAlsoUncPaths(p)) {
                        return p;
                    }
                }
                return null;
            }
        }

        private string _WOUrl;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string WOUrl {
            get { return _WOUrl; }
            set { _WOUrl = value; }
        }

        public string WORestUrl {
            // Returns String.Empty, not null, when Helper.UrlHelper.CheckUrlSyntax rejects WOUrl.
            // Otherwise the result of Helper.UrlHelper.AddSlashToUrlIfNotExist is joined directly
            // with Configuration.WebOfficeRestPath, with no further separator added here.
            get {
                if (!Helper.UrlHelper.CheckUrlSyntax(WOUrl))
                    return String.Empty;
                return Helper.UrlHelper.AddSlashToUrlIfNotExist(WOUrl) + Configuration.WebOfficeRestPath;
            }
        }

        /// <summary>
        /// Stored in the profile exactly as assigned; WOAdminPasswordDecrypted passes it through
        /// CFacade.DP on every read.
        /// </summary>
        private string _WOAdminPassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string WOAdminPassword {
            get { return _WOAdminPassword; }
            set { _WOAdminPassword = value; }
        }

        public string WOAdminPasswordDecrypted {
            // Null or empty stored text yields null here, whereas DecryptUmdbPassword yields an
            // empty string for the same input. Any exception from CFacade.DP reaches the caller,
            // because this getter has no try/catch.
            get {
                if (string.IsNullOrEmpty(WOAdminPassword))
                    return null;
                return new CFacade().DP(WOAdminPassword, CLib.Environment.WO_ADMIN, false, "");
            }
        }

        private string _WOUMAdminWebUrl;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string WOUMAdminWebUrl {
            get { return _WOUMAdminWebUrl; }
            set { _WOUMAdminWebUrl = value; }
        }

        /// <summary>
        /// ToString keeps the first two characters of this value, and the website and documentation
        /// URL getters compare it with GlobalisationSettings.CULTURE_EN and pick the de pages for
        /// anything else. Those getters call ToLower on it, so they need a non-null value.
        /// </summary>
        private string _Language;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("en-US")]
        public virtual string Language {
            get { return _Language; }
            set { _Language = value; }
        }

        /// <summary>
        /// Two-letter counterpart of Language; SetDefaultConfiguration sets both together from the
        /// registry country.
        /// </summary>
        private string _ProjectLanguage;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("en")]
        public string ProjectLanguage {
            get { return _ProjectLanguage; }
            set {
                _ProjectLanguage = value;
            }
        }


        /// <summary>
        /// The DefaultValue of true applies only when Json.NET populates a missing member; a
        /// profile built with new keeps the field's own default of false. The same holds for the
        /// IsConfigurationViewEnabled flags and IsProjectConfigurationCreateBackupEnabled below.
        /// </summary>
        private bool _IsWebOfficeRestServiceEnabled;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool IsWebOfficeRestServiceEnabled {
            get { return _IsWebOfficeRestServiceEnabled; }
            set { _IsWebOfficeRestServiceEnabled = value; }
        }

        private bool _IsTechnicalFieldNamesUsedInsteadAlias = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsTechnicalFieldNamesUsedInsteadAlias {
            get { return _IsTechnicalFieldNamesUsedInsteadAlias; }
            set { _IsTechnicalFieldNamesUsedInsteadAlias = value; }
        }

        private bool _IsConnectorsConnectToDifferentUsernames = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsConnectorsConnectToDifferentUsernames {
            get { return _IsConnectorsConnectToDifferentUsernames; }
            set { _IsConnectorsConnectToDifferentUsernames = value; }
        }

        private bool _IsUMSynchronised = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsUMSynchronised {
            get { return _IsUMSynchronised; }
            set { _IsUMSynchronised = value; }
        }

        private bool _ISUMAdminWebSimpleMenuOpened = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool ISUMAdminWebSimpleMenuOpened {
            get { return _ISUMAdminWebSimpleMenuOpened; }
            set { _ISUMAdminWebSimpleMenuOpened = value; }
        }

        /// <summary>
        /// Not stored; parsed from UMDBTypeString on every read by
        /// Enums.UmDbTypeHelper.StringToUmDbType, and the nullable result selects which
        /// database-specific fields the routed UM properties below read and write.
        /// </summary>
        public Enums.UmDbType? UMDBType {
            get {
                return Enums.UmDbTypeHelper.StringToUmDbType(UMDBTypeString);
            }
        }

        /// <summary>
        /// Plain JsonProperty without Populate, so a profile file lacking the member leaves this
        /// null instead of applying a default. It is the single switch for all the routed UM
        /// properties.
        /// </summary>
        private string _UMDBTypeString;
        [JsonProperty]
        public string UMDBTypeString {
            get { return _UMDBTypeString; }
            set { _UMDBTypeString = value; }
        }

        public string UMServerFileOrTNS {
            get {
                // For example, with UMDBType resolving to MSSQL this returns UMMsSqlServer, and
                // with SQLite it returns UMSqLiteFile. Any other result, including null, yields an
                // empty string.
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        return UMOracleTNS;
                    case Enums.UmDbType.MSSQL:
                        return UMMsSqlServer;
                    case Enums.UmDbType.PostgreSQL:
                        return UMPostgreSqlServer;
                    case Enums.UmDbType.SQLite:
                        return UMSqLiteFile;
                    default:
                        return "";
                }
            }
            set {
                // Writes only to the field for the current UMDBType; with a null or unmatched type
                // the value is discarded without notice. Set UMDBTypeString before assigning any
                // routed property, and note that changing the type afterwards exposes the other
                // database's fields instead of moving the values.
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        UMOracleTNS = value;
                        break;
                    case Enums.UmDbType.MSSQL:
                        UMMsSqlServer = value;
                        break;
                    case Enums.UmDbType.PostgreSQL:
                        UMPostgreSqlServer = value;
                        break;
                    case Enums.UmDbType.SQLite:
                        UMSqLiteFile = value;
                        break;
                }
            }
        }

        public string UMPassword {
            get {
                // Routed like UMServerFileOrTNS, with SQLite having its own password field.
                // UMPasswordDecrypted reads through this property, so it follows the current type
                // as well.
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        return UMOraclePassword;
                    case Enums.UmDbType.MSSQL:
                        return UMMsSqlPassword;
                    case Enums.UmDbType.PostgreSQL:
                        return UMPostgreSqlPassword;
                    case Enums.UmDbType.SQLite:
                        return UMSqLitePassword;
                    default:
                        return "";
                }
            }
            set {
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        UMOraclePassword = value;
                        break;
                    case Enums.UmDbType.MSSQL:
                        UMMsSqlPassword = value;
                        break;
                    case Enums.UmDbType.PostgreSQL:
                        UMPostgreSqlPassword = value;
                        break;
                    case Enums.UmDbType.SQLite:
                        UMSqLitePassword = value;
                        break;
                }
            }
        }

        public string UMNameOrSchemaName {
            get {
                // Only Oracle, MSSQL and PostgreSQL have a database or schema field; for SQLite
                // the getter returns an empty string and the setter drops the value.
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        return UMOracleSchema;
                    case Enums.UmDbType.MSSQL:
                        return UMMsSqlDatabase;
                    case Enums.UmDbType.PostgreSQL:
                        return UMPostgreSqlDatabase;
                    default:
                        return "";
                }
            }
            set {
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        UMOracleSchema = value;
                        break;
                    case Enums.UmDbType.MSSQL:
                        UMMsSqlDatabase = value;
                        break;
                    case Enums.UmDbType.PostgreSQL:
                        UMPostgreSqlDatabase = value;
                        break;
                }
            }
        }

        public string UMUsername {
            get {
                // Same three-way routing as UMNameOrSchemaName: SQLite keeps no username, so reads
                // give an empty string and writes are dropped.
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        return UMOracleUsername;
                    case Enums.UmDbType.MSSQL:
                        return UMMsSqlUsername;
                    case Enums.UmDbType.PostgreSQL:
                        return UMPostgreSqlUsername;
                    default:
                        return "";
                }
            }
            set {
                switch (UMDBType) {
                    case Enums.UmDbType.Oracle:
                        UMOracleUsername = value;
                        break;
                    case Enums.UmDbType.MSSQL:
                        UMMsSqlUsername = value;
                        break;
                    case Enums.UmDbType.PostgreSQL:
                        UMPostgreSqlUsername = value;
                        break;
                }
            }
        }

        /// <summary>
        /// One group of fields per database type follows. Each is saved independently, so values
        /// for a type that is not currently selected stay in the file and become visible again when
        /// UMDBTypeString is switched back.
        /// </summary>
        private string _UMSqLiteFile;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMSqLiteFile {
            get { return _UMSqLiteFile; }
            set { _UMSqLiteFile = value; }
        }

        private string _UMSqLitePassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMSqLitePassword {
            get { return _UMSqLitePassword; }
            set { _UMSqLitePassword = value; }
        }

        private string _UMPostgreSqlServer;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMPostgreSqlServer {
            get { return _UMPostgreSqlServer; }
            set { _UMPostgreSqlServer = value; }
        }

        private string _UMPostgreSqlDatabase;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMPostgreSqlDatabase {
            get { return _UMPostgreSqlDatabase; }
            set { _UMPostgreSqlDatabase = value; }
        }

        private string _UMPostgreSqlUsername;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMPostgreSqlUsername {
            get { return _UMPostgreSqlUsername; }
            set { _UMPostgreSqlUsername = value; }
        }

        private string _UMPostgreSqlPassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMPostgreSqlPassword {
            get { return _UMPostgreSqlPassword; }
            set { _UMPostgreSqlPassword = value; }
        }

        private string _UMMsSqlServer;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMMsSqlServer {
            get { return _UMMsSqlServer; }
            set { _UMMsSqlServer = value; }
        }

        private string _UMMsSqlDatabase;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMMsSqlDatabase {
            get { return _UMMsSqlDatabase; }
            set { _UMMsSqlDatabase = value; }
        }

        private string _UMMsSqlUsername;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMMsSqlUsername {
            get { return _UMMsSqlUsername; }
            set { _UMMsSqlUsername = value; }
        }

        private string _UMMsSqlPassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMMsSqlPassword {
            get { return _UMMsSqlPassword; }
            set { _UMMsSqlPassword = value; }
        }

        private string _UMOracleTNS;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMOracleTNS {
            get { return _UMOracleTNS; }
            set { _UMOracleTNS = value; }
        }

        private string _UMOracleSchema;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMOracleSchema {
            get { return _UMOracleSchema; }
            set { _UMOracleSchema = value; }
        }

        private string _UMOracleUsername;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMOracleUsername {
            get { return _UMOracleUsername; }
            set { _UMOracleUsername = value; }
        }

        private string _UMOraclePassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue("")]
        public string UMOraclePassword {
            get { return _UMOraclePassword; }
            set { _UMOraclePassword = value; }
        }

        /// <summary>
        /// This flag and the four UMDB members after it are saved and loaded like the others, but
        /// no member of this class reads them; the routed UM properties use only the per-database
        /// fields above. Their DefaultValue is null, so a file without them leaves them null.
        /// </summary>
        private bool _IsUmdbHasBeenMigrated = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsUmdbHasBeenMigrated {
            get { return _IsUmdbHasBeenMigrated; }
            set { _IsUmdbHasBeenMigrated = value; }
        }

        private string _UMDBServerFileOrTNS;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string UMDBServerFileOrTNS {
            get { return _UMDBServerFileOrTNS; }
            set { _UMDBServerFileOrTNS = value; }
        }

        private string _UMDBPassword;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string UMDBPassword {
            get { return _UMDBPassword; }
            set {
                _UMDBPassword = value;
            } }

        private string _UMDBNameOrSchemaName = null;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string UMDBNameOrSchemaName {
            get { return _UMDBNameOrSchemaName; }
            set { _UMDBNameOrSchemaName = value; }
        }

        private string _UMDBUsername = null;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public string UMDBUsername {
            get { return _UMDBUsername; }
            set { _UMDBUsername = value; }
        }

        /// <summary>
        /// Runs the routed UMPassword through DecryptUmdbPassword on every read, so it returns an
        /// empty string when no type is selected, the password is empty, or CFacade.DP throws.
        /// </summary>
        public string UMPasswordDecrypted {
            get {
                return DecryptUmdbPassword(UMPassword);
            }
        }

        /// <summary>
        /// Being static, it accepts any password string, not only this profile's. Null or empty
        /// input returns an empty string without calling CFacade.DP; any exception from that call
        /// is logged through the static logger and also turned into an empty string, so callers
        /// cannot tell a failure from an empty password.
        /// </summary>
        public static string DecryptUmdbPassword(string password) {
            if (string.IsNullOrEmpty(password))
                return "";
            try {
                return new CFacade().DP(password, CLib.Environment.WO_UMDB, false, "");
            }
            catch (Exception e) {
                logger.Error(e); 
                return "";
            }
        }

        /**
         * Returns the name of the configuration profile.
         */
        public string GetName() {
            return Name;
        }

        /**
         * Sets the name of the configuration profile.
         * 
         * @param name The name of the configuration profile.
         */
        public void SetName(string name) {
            Name = name;
        }

        private bool _IsDebugMode = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsDebugMode {
            get { return _IsDebugMode; }
            set { _IsDebugMode = value; }
        }

        /// <summary>
        /// Has no setter side effects; the field starts at 0, so the DefaultValue of 3 takes effect
        /// only when Json.NET populates a missing member.
        /// </summary>
        private int _FilterTextMinimumLengthExpand;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(3)]
        public int FilterTextMinimumLengthExpand {
            get { return _FilterTextMinimumLengthExpand; }
            set { _FilterTextMinimumLengthExpand = value; }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(500)]
        public int IntervalBroadcastWCFClient {
            get { return _IntervalBroadcastWCFClient; }
            set {
                // Each interval setter converts with its own unit before storing into a static
                // Configuration member; here milliseconds, so 500 gives half a second in
                // Configuration.BroadcastWCFClient.
                _IntervalBroadcastWCFClient = value;
                Configuration.BroadcastWCFClient = TimeSpan.FromMilliseconds(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(10)]
        public int IntervalRefreshCheckWebOffice {
            get { return _IntervalRefreshCheckWebOffice; }
            set {
                // Minutes: 10 becomes a ten-minute TimeSpan in
                // Configuration.RefreshCheckWebOffice.
                _IntervalRefreshCheckWebOffice = value;
                Configuration.RefreshCheckWebOffice = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(20)]
        public int IntervalArcMapConnectorMap {
            get { return _IntervalArcMapConnectorMap; }
            set {
                // Seconds: the default 20 becomes a 20-second TimeSpan stored in
                // Configuration.RefreshArcMapConnectorMapMs.
                _IntervalArcMapConnectorMap = value;
                Configuration.RefreshArcMapConnectorMapMs = TimeSpan.FromSeconds(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(7)]
        public int IntervalArcMapConnectorPro {
            get { return _IntervalArcMapConnectorPro; }
            set {
                // Minutes: 7 becomes a seven-minute TimeSpan in
                // Configuration.RefreshArcMapConnectorProMs.
                _IntervalArcMapConnectorPro = value;
                Configuration.RefreshArcMapConnectorProMs = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(30)]
        public int IntervalArcMapConnectorHttpService {
            get { return _IntervalArcMapConnectorHttpService; }
            set {
                // Seconds: 30 becomes a 30-second TimeSpan.
                _IntervalArcMapConnectorHttpService = value;
                Configuration.RefreshArcMapConnectorHttpServiceMs = TimeSpan.FromSeconds(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(3)]
        public int IntervalArcMapConnectorHttpServiceServices {
            get { return _IntervalArcMapConnectorHttpServiceServices; }
            set {
                // Minutes: 3 becomes a three-minute TimeSpan.
                _IntervalArcMapConnectorHttpServiceServices = value;
                Configuration.RefreshArcMapConnectorHttpServiceServicesMs = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(2)]
        public int IntervalArcMapConnectorHttpServiceKeepInQueue {
            get { return _IntervalArcMapConnectorHttpServiceKeepInQueue; }
            set {
                // Minutes: 2 becomes a two-minute TimeSpan in
                // Configuration.RefreshArcMapConnectorHttpKeepInQueueMs.
                _IntervalArcMapConnectorHttpServiceKeepInQueue = value;
                Configuration.RefreshArcMapConnectorHttpKeepInQueueMs = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(15)]
        public int IntervalEnforceLoadWcfConnectedServiceIDs {
            get { return _IntervalEnforceLoadWcfConnectedServiceIDs; }
            set {
                // Seconds: 15 becomes a 15-second TimeSpan.
                _IntervalEnforceLoadWcfConnectedServiceIDs = value;
                Configuration.RefreshEnforceLoadWcfConnectedServiceIDs = TimeSpan.FromSeconds(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(1)]
        public int IntervalWCFClientConnectedMap {
            get { return _IntervalWCFClientConnectedMap; }
            set {
                // Seconds: the default 1 becomes a one-second TimeSpan.
                _IntervalWCFClientConnectedMap = value;
                Configuration.RefreshWCFClientConnectedMapMs = TimeSpan.FromSeconds(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(5000)]
        public int TimeoutWCFClientConnectedMap {
            get { return _TimeoutWCFClientConnectedMap; }
            set {
                _TimeoutWCFClientConnectedMap = value;
                // The only interval here passed on as a raw int rather than a TimeSpan; 5000 is
                // copied unchanged into Configuration.TimeOutWCFClientConnectedMapMs.
                Configuration.TimeOutWCFClientConnectedMapMs = value;
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(2)]
        public int RefreshWcfIdleAfterNoRenewServices {
            get { return _RefreshWcfIdleAfterNoRenewServices; }
            set {
                // Minutes: 2 becomes a two-minute TimeSpan.
                _RefreshWcfIdleAfterNoRenewServices = value;
                Configuration.RefreshWcfIdleAfterNoRenewServices = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(2)]
        public int RefreshXmlValidationAgainstXsd {
            get { return _RefreshXmlValidationAgainstXsd; }
            set {
                // Minutes as well: 2 becomes two minutes in
                // Configuration.RefreshXmlValidationAgainstXsd.
                _RefreshXmlValidationAgainstXsd = value;
                Configuration.RefreshXmlValidationAgainstXsd = TimeSpan.FromMinutes(value);
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(13)]
        public int IsIdleTime {
            get { return _IsIdleTime; }
            set {
                // Minutes: 13 becomes a 13-minute TimeSpan in Configuration.IsIdleTime.
                _IsIdleTime = value;
                Configuration.IsIdleTime = TimeSpan.FromMinutes(value);
            }
        }

        private bool _EnableMultiEdit = true;


        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool EnableMultiEdit {
            get { return _EnableMultiEdit; }
            set {
                // Copies the value into the static FeatureFlags.IsOpenMultiProjectEnabled0046969,
                // so loading a profile or toggling this property changes that flag for all code in
                // the process. The field's initial true does not reach the flag; only an
                // assignment does.
                _EnableMultiEdit = value;
                FeatureFlags.IsOpenMultiProjectEnabled0046969 = value;
            }
        }

        public override string ToString() {
            // Produces the name, a colon and a two-letter suffix: a Language of en-US gives the
            // suffix en. A null Language gives an empty suffix, and a non-null Language is
            // expected to have at least two characters for Substring(0, 2).
            return string.Format("{0}:{1}", Name, Language == null ? "" : Language.Substring(0, 2));
        }

        private bool _IsConfigurationViewEnabledFlex;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledFlex {
            get { return _IsConfigurationViewEnabledFlex; }
            set { _IsConfigurationViewEnabledFlex = value; }
        }

        private bool _IsConfigurationViewEnabledMobile;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledMobile {
            get { return _IsConfigurationViewEnabledMobile; }
            set { _IsConfigurationViewEnabledMobile = value; }
        }

        private bool _IsConfigurationViewEnabledHtml;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledHtml {
            get { return _IsConfigurationViewEnabledHtml; }
            set { _IsConfigurationViewEnabledHtml = value; }
        }

        private bool _IsProjectConfigurationCreateBackupEnabled;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool IsProjectConfigurationCreateBackupEnabled {
            get { return _IsProjectConfigurationCreateBackupEnabled; }
            set { _IsProjectConfigurationCreateBackupEnabled = value; }
        }

        public string WOWebsiteUrl {
            get {
                // The test compares the whole lowercased Language with the lowercased CULTURE_EN,
                // so any value that is not that culture, whatever its language, gets the de page.
                if (Language.ToLower().Equals(Globalisation.Settings.GlobalisationSettings.CULTURE_EN.ToLower()))
                    return Configuration.WOWebsiteUrl + "en/webconsult/angebot/informationssystem.html";
                else
                    return Configuration.WOWebsiteUrl + "de/webconsult/angebot/informationssysteme.html";
            }
        }

        public string WebsiteUrl {
            get {
                // Same language test as WOWebsiteUrl, choosing between the index_en and index_de
                // pages under Configuration.PlanungsinformationssystemUrl.
                if (Language.ToLower().Equals(Globalisation.Settings.GlobalisationSettings.CULTURE_EN.ToLower()))
                    return Configuration.PlanungsinformationssystemUrl + "index_en.html";
                else
                    return Configuration.PlanungsinformationssystemUrl + "index_de.html";
            }
        }

        public string WODocumentationPageIXVETIA {
            get {
                // Built from three parts: the base page, an en/ or de/ segment chosen by the same
                // language test, and a fixed anchor; WODocumentationPageServersideVersions differs
                // only in the anchor.
                return Configuration.WODocumentationPage
                    + (Language.ToLower().Equals(Globalisation.Settings.GlobalisationSettings.CULTURE_EN.ToLower()) ? "en/" : "de/")
                    + "#WebOfficeAdministrationSystem/IXVETIA.htm";
            }
        }
        public string WODocumentationPageServersideVersions {
            get {
                return Configuration.WODocumentationPage
                    + (Language.ToLower().Equals(Globalisation.Settings.GlobalisationSettings.CULTURE_EN.ToLower()) ? "en/" : "de/")
                    + "#Introduction/Serverversions.htm";
            }
        }

        private bool _IsUMSynchroniseAlsoLayersFromHttpOnSave = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsUMSynchroniseAlsoLayersFromHttpOnSave {
            get { return _IsUMSynchroniseAlsoLayersFromHttpOnSave; }
            set { _IsUMSynchroniseAlsoLayersFromHttpOnSave = value; }
        }

        /// <summary>
        /// GetRecentProjects and AddProjectToRecentProjects replace null with an empty list on
        /// first use; reading this property directly can still return null.
        /// </summary>
        private List<string> _RecentProjects = null;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(null)]
        public List<string> RecentProjects {
            get { return _RecentProjects; }
            set { _RecentProjects = value; }
        }

        private bool _IsLogRestResponses = false;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsLogRestResponses {
            get { return _IsLogRestResponses; }
            set { _IsLogRestResponses = value; }
        }

        /// <summary>
        /// Not marked JsonProperty, so the value lives only in memory for this instance.
        /// </summary>
        private string _XsdVersionNumber;
        public string XsdVersionNumber {
            get {
                return _XsdVersionNumber;
            }
            set {
                _XsdVersionNumber = value;
            }
        }

        /// <summary>
        /// Shared by all instances; DecryptUmdbPassword records here the failures it otherwise
        /// hides from its callers.
        /// </summary>
        private static log4net.ILog logger = new LoggerAdapter.DefaultLoggerAdapter<ConfigurationProfile>();

        public ConfigurationProfile() {
            licenseService = new WoLicense.LicenseService(this);
        }

        public ConfigurationProfile SetDefaultConfiguration() {
            // Does not change this instance: it deserializes a new profile from the embedded
            // ConfigurationProfileIXVETIA resource, so Populate defaults fill any member the
            // resource omits and the setters with side effects update the Configuration and
            // FeatureFlags statics. The new profile's Name is the field default, and callers must
            // use the returned object.
            var profile = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigurationProfile>(Properties.Resources.ConfigurationProfileIXVETIA);

            // Language and ProjectLanguage from the resource are overwritten: when the lowercased
            // registry default country equals TWO_LETTER_DE, the German culture and code are
            // chosen; any other country selects English.
            if (Configuration.RegistryDefaultCountry.ToLower().Equals(Globalisation.Settings.GlobalisationSettings.TWO_LETTER_DE)) {
                profile.Language = Globalisation.Settings.GlobalisationSettings.CULTURE_DE;
                profile.ProjectLanguage = Globalisation.Settings.GlobalisationSettings.TWO_LETTER_DE;
            } else {
                profile.Language = Globalisation.Settings.GlobalisationSettings.CULTURE_EN;
                profile.ProjectLanguage = Globalisation.Settings.GlobalisationSettings.TWO_LETTER_EN;
            }

            // Directory.Exists also returns false for null or empty paths, so any project path
            // from the resource that is not an existing directory ends up as an empty string,
            // which the derived configuration paths treat as no project.
            if (!Directory.Exists(profile.WOProjectPath))
                profile.WOProjectPath = "";

            return profile;
        }

        /// <summary>
        /// Lazily creates the list and stores it through the property, so later calls and the JSON
        /// writer see the same instance; the returned list is the live one, not a copy.
        /// </summary>
        public List<string> GetRecentProjects() {
            if (RecentProjects == null)
                RecentProjects = new List<string>();
            return RecentProjects;
        }

        /// <summary>
        /// Keeps at most ten entries, newest first, without duplicates. With ten entries A to J,
        /// adding K removes nothing, the loop drops J to leave nine, and K is inserted first,
        /// giving K then A to I. Adding an existing C removes it first, so it moves to the front
        /// instead of appearing twice. Paths are compared with ordinal string equality, so
        /// differently cased spellings count as separate entries.
        /// </summary>
        public void AddProjectToRecentProjects(string path, bool alsoSaveInFile = true) {
            if (GetRecentProjects().Contains(path))
                GetRecentProjects().Remove(path);

            // Only retain 10 items.
            while (GetRecentProjects().Count >= 10)
                GetRecentProjects().RemoveAt(GetRecentProjects().Count - 1);

            // Clear entire list at number of 30
            if (GetRecentProjects().Count > 30)
                GetRecentProjects().Clear();
            // Add path as first element
            GetRecentProjects().Insert(0, path);
            // Save
            if (alsoSaveInFile) {
                // Persisting works on a fresh copy read from the file named by Name plus
                // Configuration.ConfigProfileExtension, not on this instance: the path is added to
                // that copy with alsoSaveInFile false, which stops the call from recursing, and
                // only the copy is saved. Other unsaved changes on this instance do not reach the
                // file through this call, and nothing is saved when loading returns null.
                var profile = Configuration.LoadConfigurationProfile(Path.Combine(Configuration.ConfigurationProfileDirectory, Name + Configuration.ConfigProfileExtension));
                if (profile != null) {
                    profile.AddProjectToRecentProjects(path, false);
                    Configuration.SaveConfigurationProfile(profile);
                }
            }
        }

        /// <summary>
        /// Backing fields for the interval properties above; their initial values equal the
        /// DefaultValue attributes, but as plain initializers they do not run the setters, so the
        /// matching Configuration statics are not updated from these values until a property is
        /// assigned.
        /// </summary>
        private int _IntervalBroadcastWCFClient = 500;

        private int _IntervalArcMapConnectorMap = 20;

        private int _IntervalArcMapConnectorPro = 7;

        private int _IntervalArcMapConnectorHttpService = 30;

        private int _IntervalArcMapConnectorHttpServiceServices = 3;

        private int _IntervalArcMapConnectorHttpServiceKeepInQueue = 2;

        private int _TimeoutWCFClientConnectedMap = 5000;

        private int _IntervalWCFClientConnectedMap = 1;

        private int _RefreshWcfIdleAfterNoRenewServices = 2;

        private int _RefreshXmlValidationAgainstXsd = 2;

        private int _IntervalRefreshCheckWebOffice = 10;

        private int _IsIdleTime = 13;

        private int _IntervalEnforceLoadWcfConnectedServiceIDs = 15;
    }
}

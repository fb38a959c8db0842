/*
 * Holds one named settings profile that Json.NET reads and writes in opt-in mode, so only members
 * marked JsonProperty reach the file. Most of them use IgnoreAndPopulate with a DefaultValue: a
 * member missing from the JSON is set to that default through its setter, and a value equal to its
 * default is left out when saving. The timeout, interval and multi-edit setters also copy their
 * value into static Configuration or FeatureFlags members, so every profile that is assigned or
 * deserialized changes those shared values for the whole process. Paths, URLs and the UM database
 * accessors are not stored; they are worked out on each read from WOProjectPath, WOUrl, Language
 * and UMDBTypeString. The recent-projects list is kept in memory and also written back into this
 * profile's saved file through Configuration.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using Ixvetia.Shared.WoLicense;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared
{
    /// <summary>
    /// Attention: change default values in SetDefaultConfiguration too!
    /// Beware of constructors, json does not have all the information!
    /// So maybe you need more code in the constructors!
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ConfigurationProfile : IConfigurationProfileUmdbSettings, IConfigurationProfileServiceSettings
    {
        /// <summary>
        /// File name that WOApplicationConfigurationPath appends to WOProjectPath and the project
        /// configuration directory when no explicit path is set.
        /// </summary>
        public readonly static string WOApplicationConfigurationFileName = "WOApplicationConfiguration.xml";
        /// <summary>
        /// File name that WOEsriProxyConfigurationPath looks for under the current and the old Esri
        /// config directories.
        /// </summary>
        public readonly static string WOEsriProxyConfigurationFileName = "esriproxy.json";
        public readonly static string MobilePlusConfigurationFileExtension = ".config";
        /// <summary>
        /// File name that PlanningInformationConfigurationFile appends to
        /// PlanningInformationConfigurationPath before it checks whether that file can be read.
        /// </summary>
        public readonly static string PlanningInformationConfigurationFileName = "configuration.json";
        public readonly static string PlanningInformationSchemaFileName = "schema.json";

        /// <summary>
        /// Used only by DecryptUmdbPassword, which logs any exception it catches.
        /// </summary>
        private static log4net.ILog log = new DefaultLoggerAdapter<ConfigurationProfile>();

        /// <summary>
        /// need it to validate license of plugins, or tool server eg is disabled
        /// </summary>
        #region LicenseService
        private ILicenseService _licenseService;
        /// <summary>
        /// Read-only; the service is created once in the constructor and there is no setter to
        /// replace it.
        /// </summary>
        public ILicenseService LicenseService
        {
            get {
                return _licenseService;
            }
        }

        /// <summary>
        /// Json.NET builds profiles through this public parameterless constructor, so every
        /// instance, whether made in code, deserialized from disk or returned by
        /// SetDefaultConfiguration, gets its own LicenseService bound to itself. The DefaultValue
        /// attributes do not run here: auto-properties start as null, false or 0 until Json.NET
        /// populates them.
        /// </summary>
        public ConfigurationProfile()
        {
            _licenseService = new LicenseService(this);
        }
        #endregion


        /// <summary>
        /// Leaves this instance unchanged and returns a new profile built from the embedded default
        /// JSON resource. Building it fires the populating setters, so the static Configuration
        /// timeouts and intervals are set to the resource's values or the attribute defaults. The
        /// language pair is then chosen from the registry default country, and a project path that
        /// does not exist on this machine is replaced by the example folder.
        /// </summary>
        public ConfigurationProfile SetDefaultConfiguration()
        {
            // default configuration is set in a separate file (to use it in the setup customActions.cs too)
            ConfigurationProfile configuration = JsonConvert.DeserializeObject<ConfigurationProfile>(Resources.Strings.ConfigurationProfileDefault);

            // The country is lower-cased first, so "DE" and "de" both give the German culture and
            // two-letter code; any other country falls through to English.
            if (Configuration.RegistryDefaultCountry.ToLower().Equals(GlobalisationSettings.TWO_LETTER_DE))
            {
                configuration.Language = GlobalisationSettings.CULTURE_DE;
                configuration.ProjectLanguage = GlobalisationSettings.TWO_LETTER_DE;
            }
            else
            {
                configuration.Language = GlobalisationSettings.CULTURE_EN;
                configuration.ProjectLanguage = GlobalisationSettings.TWO_LETTER_EN;
            }
            // Directory.Exists is false for a null or empty path as well, so a default resource
            // without a project path also ends up with the example folder.
            if (!Directory.Exists(configuration.WOProjectPath))
            {
                configuration.WOProjectPath = Resources.Strings.ProfilesWOWProjectsFolderExampleDefault;
            }
            return configuration;
        }

        #region general Watch();
        /// <summary>
        /// A plain field that is not written to the JSON, so the profile's name lives outside the
        /// file. It starts as Configuration.DefaultProfileName; ToString shows it and
        /// AddProjectToRecentProjects uses it to find this profile's file on disk.
        /// </summary>
        [NonSerialized]
        public string Name = Configuration.DefaultProfileName;
        #endregion

        #region general parameter
        /// <summary>
        /// Root folder from which WOApplicationConfigurationPath and WOEsriProxyConfigurationPath
        /// are derived; changing it moves both derived paths unless they have been set explicitly.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(@"C:\Tomcat\webapps\WebOffice\WEB - INF\classes\configuration\projects")]
        public string WOProjectPath { get; set; }

        /// <summary>
        /// Null means "derive from WOProjectPath"; any assigned value overrides that derivation.
        /// </summary>
        private string _WOApplicationConfigurationPath;
        /// <summary>
        /// Not written to the profile JSON (OptIn). While the backing field is null, the path is
        /// WOProjectPath, the project
        /// configuration directory and the file name combined; it is null when WOProjectPath is
        /// null or empty.
        /// </summary>
        public string WOApplicationConfigurationPath {
            get {
                if (_WOApplicationConfigurationPath == null)
                {
                    if (string.IsNullOrEmpty(WOProjectPath))
                    {
                        return null;
                    }
                    else
                    {
                        return Path.Combine(WOProjectPath, Resources.Strings.ProjectConfigurationDirectory, WOApplicationConfigurationFileName);
                    }
                }
                else
                {
                    return _WOApplicationConfigurationPath;
                }
            }
            // Assigning null brings back the derived path; any non-null value, even an empty
            // string, is returned unchanged by the getter.
            set
            {
                _WOApplicationConfigurationPath = value;
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string MobilePlusProjectPath { get; set; }

        /// <summary>
        /// Neither token property has JsonProperty, so both stay in memory only and are lost when
        /// the profile is saved and reloaded.
        /// </summary>
        public string CurrentWebOfficeRestAccessToken { get; set; }
        public long CurrentWebOfficeRestAccessTokenTimeMs { get; set; }

        /// <summary>
        /// Public backing field for WOEsriProxyConfigurationPath and not serialized; writing it
        /// directly has the same effect as using the setter.
        /// </summary>
        public string _WOEsriProxyConfigurationPath;
        /// <summary>
        /// A stored path is used only while its file is readable. Otherwise the path is rebuilt
        /// from WOProjectPath, trying the current Esri config directory first and the old one
        /// second. The old-directory path is returned even when that file is unreadable too.
        /// </summary>
        public string WOEsriProxyConfigurationPath {
            get
            {
                // The stored path is checked for read access on every read, so each access hits
                // the file system, possibly over a UNC path, and a stored path that stops being
                // readable is silently replaced by the derived one.
                if (_WOEsriProxyConfigurationPath == null || !FileHelper.CheckFileAccessReadAlsoUncPaths(_WOEsriProxyConfigurationPath))
                {
                    if (string.IsNullOrEmpty(WOProjectPath))
                    {
                        return null;
                    }
                    else
                    {
                        string potentialFilePath = Path.Combine(WOProjectPath, Resources.Strings.ProjectDataEsriConfigDirectory, WOEsriProxyConfigurationFileName);
                        // Example: if the file under the current Esri config directory cannot be
                        // read, the path under the old directory is returned without a second
                        // access check.
                        if (!FileHelper.CheckFileAccessReadAlsoUncPaths(potentialFilePath))
                        {
                            potentialFilePath = Path.Combine(WOProjectPath, Resources.Strings.ProjectDataEsriConfigOldDirectory, WOEsriProxyConfigurationFileName);
                        }
                        return potentialFilePath;
                    }
                }
                else
                {
                    return _WOEsriProxyConfigurationPath;
                }
            }
            set
            {
                _WOEsriProxyConfigurationPath = value;
            }
        }

        /// <summary>
        /// Folder only; PlanningInformationConfigurationFile adds the file name and checks access.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string PlanningInformationConfigurationPath { get; set; }

        /// <summary>
        /// Returns the combined folder and file name only when PlanningInformationConfigurationPath
        /// is set and that file can be read; otherwise null, so callers must handle null and each
        /// read repeats the access check.
        /// </summary>
        public string PlanningInformationConfigurationFile {
            get {
                if (PlanningInformationConfigurationPath != null)
                {
                    string file = Path.Combine(PlanningInformationConfigurationPath, PlanningInformationConfigurationFileName);
                    if (FileHelper.CheckFileAccessReadAlsoUncPaths(file)) { 
                        return file;
                    }
                }
                
                return null;
            }
        }

        #endregion

        #region connection parameter
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string WOUrl { get; set; }

        /// <summary>
        /// Returns an empty string, not null, when WOUrl fails UrlHelper.CheckUrlSyntax. Otherwise
        /// the URL goes through UrlHelper.AddSlashToUrlIfNotExist and then the WORestUrlPath
        /// resource is appended, so the REST path always follows the base URL as joined by that
        /// helper.
        /// </summary>
        public string WORestUrl
        {
            get
            {
                if (!UrlHelper.CheckUrlSyntax(WOUrl))
                {
                    return "";
                }
                return UrlHelper.AddSlashToUrlIfNotExist(WOUrl) + Resources.Strings.WORestUrlPath;
            }
        }

        /// <summary>
        /// The value as stored in the profile JSON; code that needs it as used for the admin login
        /// reads WOAdminPasswordDecrypted.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string WOAdminPassword { get; set; }

        /// <summary>
        /// Returns null for a null or empty stored value; otherwise the stored value is passed to
        /// CFacade().DP with the WO_ADMIN environment constant. There is no try/catch here, so an
        /// exception from that call reaches the caller, unlike DecryptUmdbPassword, which returns
        /// "" instead.
        /// </summary>
        public string WOAdminPasswordDecrypted
        {
            get
            {
                if (string.IsNullOrEmpty(WOAdminPassword))
                {
                    return null;
                }
                return new CFacade().DP(WOAdminPassword, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, "");
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string WOUMAdminWebUrl { get; set; }
        #endregion
        
        #region Language / Encoding
        /// <summary>
        /// Read by ToString, WOWebsiteUrl, WebsiteUrl and both documentation-page properties;
        /// SetDefaultConfiguration sets it from the registry country.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("en-US")]
        public virtual string Language { get; set; }

        /// <summary>
        /// Two-letter code set together with Language by SetDefaultConfiguration.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("en")]
        public string ProjectLanguage { get; set; }
        #endregion

        #region system parameter
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool IsWebOfficeRestServiceEnabled { get; set; }
        #endregion

        #region project parameter
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsTechnicalFieldNamesUsedInsteadAlias { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsConnectorsConnectToDifferentUsernames { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsUMSynchronised { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool ISUMAdminWebSimpleMenuOpened { get; set; }
        #endregion
        #region dontSave
        /// <summary>
        /// Worked out again from UMDBTypeString on each read by UmDbTypeHelper.StringToUmDbType;
        /// when it is null, every UM accessor below returns "" and ignores assignments.
        /// </summary>
        public UmDbType? UMDBType { get => UmDbTypeHelper.StringToUmDbType(UMDBTypeString); }
        /// <summary>
        /// Plain JsonProperty without IgnoreAndPopulate, so it is always written, null included,
        /// and it is the only stored switch that selects which database field group is active.
        /// </summary>
        [JsonProperty]
        public string UMDBTypeString { get; set; }
        /// <summary>
        /// Routes to the server or file field of the active database type. Example: with a type
        /// string that maps to MSSQL, reading returns UMMsSqlServer and assigning writes only
        /// UMMsSqlServer. The Oracle, PostgreSQL and SQLite fields keep their values, so switching
        /// the type back brings their settings back. A type outside the four cases gives "" and
        /// drops assignments.
        /// </summary>
        public string UMServerFileOrTNS
        {
            get
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            return UMOracleTNS;
                        case UmDbType.MSSQL:
                            return UMMsSqlServer;
                        case UmDbType.PostgreSQL:
                            return UMPostgreSqlServer;
                        case UmDbType.SQLite:
                            return UMSqLiteFile;
                    }
                }
                return "";
            }
            set
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            UMOracleTNS = value;
                            break;
                        case UmDbType.MSSQL:
                            UMMsSqlServer = value;
                            break;
                        case UmDbType.PostgreSQL:
                            UMPostgreSqlServer = value;
                            break;
                        case UmDbType.SQLite:
                            UMSqLiteFile = value;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Same routing as UMServerFileOrTNS, but over the four per-database password fields; the
        /// value is stored as given, and UMPasswordDecrypted turns it into its usable form.
        /// </summary>
        public string UMPassword
        {
            get
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            return UMOraclePassword;
                        case UmDbType.MSSQL:
                            return UMMsSqlPassword;
                        case UmDbType.PostgreSQL:
                            return UMPostgreSqlPassword;
                        case UmDbType.SQLite:
                            return UMSqLitePassword;
                    }
                }
                return "";

            }
            set
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            UMOraclePassword = value;
                            break;
                        case UmDbType.MSSQL:
                            UMMsSqlPassword = value;
                            break;
                        case UmDbType.PostgreSQL:
                            UMPostgreSqlPassword = value;
                            break;
                        case UmDbType.SQLite:
                            UMSqLitePassword = value;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Covers only Oracle, MSSQL and PostgreSQL; with SQLite active, reading gives "" and an
        /// assignment is discarded.
        /// </summary>
        public string UMNameOrSchemaName
        {
            get
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            return UMOracleSchema;
                        case UmDbType.MSSQL:
                            return UMMsSqlDatabase;
                        case UmDbType.PostgreSQL:
                            return UMPostgreSqlDatabase;
                    }
                }
                return "";
            }
            set
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            UMOracleSchema = value;
                            break;
                        case UmDbType.MSSQL:
                            UMMsSqlDatabase = value;
                            break;
                        case UmDbType.PostgreSQL:
                            UMPostgreSqlDatabase = value;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Like UMNameOrSchemaName, SQLite has no username field here, so reads give "" and
        /// assignments are discarded.
        /// </summary>
        public string UMUsername
        {
            get
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            return UMOracleUsername;
                        case UmDbType.MSSQL:
                            return UMMsSqlUsername;
                        case UmDbType.PostgreSQL:
                            return UMPostgreSqlUsername;
                    }
                }
                return "";
            }
            set
            {
                if (UMDBType != null)
                {
                    switch (UMDBType)
                    {
                        case UmDbType.Oracle:
                            UMOracleUsername = value;
                            break;
                        case UmDbType.MSSQL:
                            UMMsSqlUsername = value;
                            break;
                        case UmDbType.PostgreSQL:
                            UMPostgreSqlUsername = value;
                            break;
                    }
                }
            }
        }
        #endregion
        #region umSQLite
        /// <summary>
        /// Plain backing field for UMSqLiteFile; it behaves exactly like an auto-property.
        /// </summary>
        private string _UMSqLiteFile;
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMSqLiteFile { get => _UMSqLiteFile; set => _UMSqLiteFile = value; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMSqLitePassword { get; set; }
        #endregion umSQLite
        #region umPostgreSQL
        /// <summary>
        /// Fields of the PostgreSQL group, chosen by the UM accessors when the type is PostgreSQL;
        /// each defaults to "" through Json.NET.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMPostgreSqlServer { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMPostgreSqlDatabase { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMPostgreSqlUsername { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMPostgreSqlPassword { get; set; }
        #endregion umPostgreSQL
        #region umMSSQL
        /// <summary>
        /// Fields of the MSSQL group, chosen by the UM accessors when the type is MSSQL.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMMsSqlServer { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMMsSqlDatabase { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMMsSqlUsername { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMMsSqlPassword { get; set; }
        #endregion umMSSQL        
        #region umOracle
        /// <summary>
        /// Fields of the Oracle group; UMServerFileOrTNS maps to the TNS value and
        /// UMNameOrSchemaName to the schema.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMOracleTNS { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMOracleSchema { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMOracleUsername { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue("")]
        public string UMOraclePassword { get; set; }
        #endregion umOracle

        #region UMDB migration
        /// <summary>
        /// Takes the password of the currently active database type and passes it through
        /// DecryptUmdbPassword, so it is "" when no type is set.
        /// </summary>
        public string UMPasswordDecrypted
        {
            get
            {
                return DecryptUmdbPassword(UMPassword);
            }
        }

        /// <summary>
        /// Static, so it can take any stored value and not only the active UMPassword. Null or
        /// empty input gives "" without calling CFacade; otherwise CFacade().DP is called with the
        /// WO_UMDB environment constant. Any exception is logged and also turned into "", so
        /// callers cannot tell a failure from an empty password.
        /// </summary>
        public static string DecryptUmdbPassword(string password) 
        {
            if (string.IsNullOrEmpty(password))
            {
                return "";
            }
            try
            {
                return new CFacade().DP(password, Ixvetia.Shared.CLib.Environment.WO_UMDB, false, "");
            }
            catch (System.Exception ex)
            { 
                log.Error(ex);
                return "";
            } 
        }

        // still needed for deserialization, but not needed anymore
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsUmdbHasBeenMigrated { get; set; }

        /// <summary>
        /// The four UMDB* properties default to null and are still read from older profile files;
        /// nothing in this class reads or writes them after loading.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string UMDBServerFileOrTNS { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string UMDBPassword { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string UMDBNameOrSchemaName { get; set; }
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public string UMDBUsername { get; set; }
        #endregion UMDB migration

        #region GUI / functional parameter
        /// <summary>
        /// Accessors for the non-serialized Name field; changing the name changes which file
        /// AddProjectToRecentProjects loads and saves.
        /// </summary>
        public string GetName()
        {
            return Name;
        }

        public void SetName(string name)
        {
            this.Name = name;
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsDebugMode { get; set; } 

        /// <summary>
        /// Plain setting with a default of 3; this class does not use it itself.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(3)]
        public int FilterTextMinimumLengthExpand { get; set; }


        #region Timeout parameter
        /// <summary>
        /// These initial values match the DefaultValue attributes, so a profile made in code starts
        /// with the same numbers as one loaded from JSON without these members. Only the setters
        /// update Configuration, so construction alone leaves the static timeouts untouched.
        /// </summary>
        private int timeOutWCFClient = 4;
        private int timeOutWCFClientServerManager = 5;
        private int timeOutWCFClientRestApi = 100;
        private int timeOutWCFClientDiscovery = 3500;

        /// <summary>
        /// Unit is seconds: 4 becomes TimeSpan.FromSeconds(4) in Configuration.TimeOutWCFClient.
        /// The last profile whose setter runs decides the value for the whole process.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(4)]
        public int TimeOutWCFClient
        {
            get
            { 
                return timeOutWCFClient; 
            }
            set
            {
                timeOutWCFClient = value;
                Configuration.TimeOutWCFClient = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Unit is minutes, unlike the client timeout above: the default 5 becomes five minutes in
        /// Configuration.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5)]
        public int TimeOutWCFClientServerManager
        {
            get
            {
                return timeOutWCFClientServerManager;
            }
            set
            {
                timeOutWCFClientServerManager = value;
                Configuration.TimeOutWCFClientServerManager = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is seconds: the default 100 gives a 100-second REST timeout in Configuration.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(100)]
        public int TimeOutWCFClientRestApi
        {
            get
            {
                return timeOutWCFClientRestApi;
            }
            set
            {
                timeOutWCFClientRestApi = value;
                Configuration.TimeOutWCFClientRestApi = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Unit is milliseconds: the default 3500 becomes 3.5 seconds in
        /// Configuration.WcfClientDiscoveryTimeout.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(3500)]
        public int TimeOutWCFClientDiscovery
        {
            get
            {
                return timeOutWCFClientDiscovery;
            }
            set
            {
                timeOutWCFClientDiscovery = value;
                Configuration.WcfClientDiscoveryTimeout = TimeSpan.FromMilliseconds(value);
            }
        }
        #endregion

        #region Intervals
        /// <summary>
        /// Initial values match the DefaultValue attributes below; each unit is set only by the
        /// matching setter, which converts it into a TimeSpan in Configuration.
        /// </summary>
        private int intervalBroadcastWCFClient = 500;
        private int intervalRefreshCheckWebOffice = 10;
        private int intervalArcMapConnectorMap = 20;
        private int intervalArcMapConnectorPro = 7;
        private int intervalArcMapConnectorHttpService = 30;
        private int intervalArcMapConnectorHttpServiceServices = 3;
        private int intervalArcMapConnectorHttpServiceKeepInQueue = 2;
        private int intervalEnforceLoadWcfConnectedServiceIdss = 15;
        private int intervalWCFClientConnectedMap = 1;
        private int timeoutWCFClientConnectedMap = 5000;
        private int _RefreshWcfIdleAfterNoRenewServices = 2;
        private int _RefreshXmlValidationAgainstXsd = 2;
        private int _isIdleTime = 13;

        /// <summary>
        /// Unit is milliseconds: 500 becomes half a second in Configuration.BroadcastWCFClient.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(500)]
        public int IntervalBroadcastWCFClient
        {
            get
            { 
                return intervalBroadcastWCFClient; 
            }
            set
            {
                intervalBroadcastWCFClient = value;
                Configuration.BroadcastWCFClient = TimeSpan.FromMilliseconds(value);
            }
        }

        /// <summary>
        /// Unit is minutes: the default 10 becomes a ten-minute refresh interval.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(10)]
        public int IntervalRefreshCheckWebOffice
        {
            get
            {
                return intervalRefreshCheckWebOffice;
            }
            set
            {
                intervalRefreshCheckWebOffice = value;
                Configuration.RefreshCheckWebOffice = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// The number is read as seconds: 20 becomes TimeSpan.FromSeconds(20) in
        /// Configuration.RefreshArcMapConnectorMapMs.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(20)]
        public int IntervalArcMapConnectorMap
        {
            get
            { 
                return intervalArcMapConnectorMap;
            }
            set
            {
                intervalArcMapConnectorMap = value;
                Configuration.RefreshArcMapConnectorMapMs = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Unit is minutes: the default 7 becomes seven minutes, even though the map interval above
        /// uses seconds.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(7)]
        public int IntervalArcMapConnectorPro
        {
            get
            { 
                return intervalArcMapConnectorPro;
            }
            set
            {
                   intervalArcMapConnectorPro=value;
                   Configuration.RefreshArcMapConnectorProMs = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is seconds: 30 becomes a 30-second TimeSpan.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(30)]
        public int IntervalArcMapConnectorHttpService
        {
            get
            { 
                return intervalArcMapConnectorHttpService;
            }
            set
            {
                   intervalArcMapConnectorHttpService=value;
                   Configuration.RefreshArcMapConnectorHttpServiceMs = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Unit is minutes: 3 becomes three minutes.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(3)]
        public int IntervalArcMapConnectorHttpServiceServices
        {
            get
            { 
                return intervalArcMapConnectorHttpServiceServices;
            }
            set
            {
                intervalArcMapConnectorHttpServiceServices=value;
                Configuration.RefreshArcMapConnectorHttpServiceServicesMs = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is minutes: 2 becomes two minutes in
        /// Configuration.RefreshArcMapConnectorHttpKeepInQueueMs.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(2)]
        public int IntervalArcMapConnectorHttpServiceKeepInQueue
        {
            get
            { 
                return intervalArcMapConnectorHttpServiceKeepInQueue;
            }
            set
            {
                intervalArcMapConnectorHttpServiceKeepInQueue=value;
                Configuration.RefreshArcMapConnectorHttpKeepInQueueMs = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is seconds: 15 becomes a 15-second TimeSpan.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(15)]
        public int IntervalEnforceLoadWcfConnectedServiceIDs
        {
            get
            { 
                return intervalEnforceLoadWcfConnectedServiceIdss;
            }
            set
            {
                   intervalEnforceLoadWcfConnectedServiceIdss=value;
                   Configuration.RefreshEnforceLoadWcfConnectedServiceIDs = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// Unit is seconds: 1 becomes a one-second TimeSpan.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(1)]
        public int IntervalWCFClientConnectedMap
        {
            get
            { 
                return intervalWCFClientConnectedMap;
            }
            set
            {
                intervalWCFClientConnectedMap=value;
                Configuration.RefreshWCFClientConnectedMapMs = TimeSpan.FromSeconds(value);
            }
        }

        /// <summary>
        /// The only member here that is not converted: the int, 5000 by default, is copied to
        /// Configuration.TimeOutWCFClientConnectedMapMs unchanged.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5000)]
        public int TimeoutWCFClientConnectedMap
        {
            get
            { 
                return timeoutWCFClientConnectedMap;
            }
            set
            {
                timeoutWCFClientConnectedMap = value;
                Configuration.TimeOutWCFClientConnectedMapMs = value;
            }
        }

        /// <summary>
        /// Unit is minutes: the default 2 becomes two minutes.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(2)]
        public int RefreshWcfIdleAfterNoRenewServices
        {
            get
            {
                return _RefreshWcfIdleAfterNoRenewServices;
            }
            set
            {
                _RefreshWcfIdleAfterNoRenewServices = value;
                Configuration.RefreshWcfIdleAfterNoRenewServices = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is minutes: the default 2 becomes two minutes between validation refreshes.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(2)]
        public int RefreshXmlValidationAgainstXsd
        {
            get
            {
                return _RefreshXmlValidationAgainstXsd;
            }
            set
            {
                _RefreshXmlValidationAgainstXsd = value;
                Configuration.RefreshXmlValidationAgainstXsd = TimeSpan.FromMinutes(value);
            }
        }

        /// <summary>
        /// Unit is minutes: the default 13 becomes a 13-minute TimeSpan in
        /// Configuration.IsIdleTime.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(13)]
        public int IsIdleTime
        {
            get
            {
                return _isIdleTime;
            }
            set
            {
                _isIdleTime = value;
                Configuration.IsIdleTime = TimeSpan.FromMinutes(value);
            }
        }
        #endregion

        #region IXVETIA
        private bool _EnableMultiEdit = true;

        /// <summary>
        /// Each assignment, including the default set by Json.NET when the member is missing, is
        /// mirrored into a static flag in FeatureFlags, so loading a profile switches that flag for
        /// the whole process.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool EnableMultiEdit
        {
            get { return _EnableMultiEdit; }
            set
            {
                _EnableMultiEdit = value;
                FeatureFlags.IsOpenMultiProjectEnabled0046969=value;
            }
        } 
        #endregion

        #endregion

        /// <summary>
        /// Fills the ProfileProjectCombiDescription resource with the profile name and the first
        /// two characters of Language, e.g. "de-DE" gives "de"; a null Language gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(Resources.Strings.ProfileProjectCombiDescription, Name, (Language == null) ? "" : Language.Substring(0, 2));
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledFlex { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledMobile { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool IsConfigurationViewEnabledHtml { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(true)]
        public bool IsProjectConfigurationCreateBackupEnabled { get; set; }

        /// <summary>
        /// Compares Language with CULTURE_EN ignoring case; only an exact match gets the English
        /// URL, and every other value, German or not, gets the DE resource.
        /// </summary>
        public string WOWebsiteUrl {
            get
            {
                if (Language.ToLower().Equals(GlobalisationSettings.CULTURE_EN.ToLower()))
                {
                    return Resources.Strings.WOWebsiteUrl;
                }
                return Resources.Strings.WOWebsiteUrlDE;
            }
        }

        /// <summary>
        /// Same language rule as WOWebsiteUrl, picking between the English and DE website
        /// resources.
        /// </summary>
        public string WebsiteUrl
        {
            get
            {
                if (Language.ToLower().Equals(GlobalisationSettings.CULTURE_EN.ToLower()))
                {
                    return Resources.Strings.WebsiteUrl;
                }
                return Resources.Strings.WebsiteUrlDE;
            }
        }

        /// <summary>
        /// Joins the static documentation base page, the English or DE path chosen by the same
        /// language rule, and the IXVETIA page path.
        /// </summary>
        public string WODocumentationPageIXVETIA
        {
            get
            {
                return Configuration.WODocumentationPage +
                    ((Language.ToLower().Equals(GlobalisationSettings.CULTURE_EN.ToLower())) ? Resources.Strings.DocumentationPath : Resources.Strings.DocumentationPathDE) +
                    Resources.Strings.DocumentationPathIXVETIA;
            }
        }

        /// <summary>
        /// Built like WODocumentationPageIXVETIA, but ends with the server-side versions page path.
        /// </summary>
        public string WODocumentationPageServersideVersions
        {
            get
            {
                return Configuration.WODocumentationPage +
                          ((Language.ToLower().Equals(GlobalisationSettings.CULTURE_EN.ToLower())) ? Resources.Strings.DocumentationPath : Resources.Strings.DocumentationPathDE) +
                          Resources.Strings.DocumentationPathServersideVersions;
            }
        }

        #region ToolReceiver (WOA : Scripting)
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }
        #endregion

        /// <summary>
        /// Null by default; use GetRecentProjects, which creates the list when needed, instead of
        /// reading this directly.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(null)]
        public List<string> RecentProjects { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(false)]
        public bool IsLogRestResponses { get; set; }

        #region models not to serialize
        /// <summary>
        /// Not marked JsonProperty, so the value is kept in memory only and is not saved.
        /// </summary>
        private string _XsdVersionNumber;
        public string XsdVersionNumber
        {
            get => _XsdVersionNumber;
            set => _XsdVersionNumber = value;
        }
        #endregion

        #region methods

        /// <summary>
        /// This method returns the list of recently opened projects.
        /// </summary>
        /// <returns>The paths of the recent projects.</returns>
        public List<string> GetRecentProjects()
        {
            // The created list is stored in RecentProjects, so callers never get null. Because an
            // empty list differs from the null default, it is then written to the JSON as an empty
            // array.
            if (RecentProjects == null)
            {
                RecentProjects = new List<string>();
            }

            return RecentProjects;
        }

        /// <summary>
        /// This method adds a new project to recent project list. There could be a maximum of 10 entries.
        /// </summary>
        /// <param name="path">Path to the new project.</param>
        public void AddProjectToRecentProjects(string path, bool alsoSaveInFile = true)
        {
            // Moves an existing entry to the front instead of adding it twice; string comparison
            // is case-sensitive, so "C:\A" and "c:\a" count as different entries.
            if (GetRecentProjects().Contains(path))
            {
                GetRecentProjects().Remove(path);
            }

            // Drops the oldest entries from the end until fewer than 10 remain, so after the
            // insert below the list holds at most 10. Example: 10 entries plus a new path leave 9,
            // and the insert makes 10 again.
            while (GetRecentProjects().Count >= 10)
            {
                GetRecentProjects().RemoveAt(GetRecentProjects().Count - 1);
            }

            if (GetRecentProjects().Count > 30)
            {
                GetRecentProjects().Clear();
            }

            // Newest entry goes to index 0, so the list runs from most to least recent.
            GetRecentProjects().Insert(0, path);
            if (alsoSaveInFile)
            {
                // Loads this profile's saved file by Name, adds the path to that copy with
                // alsoSaveInFile false so the call does not recurse, and saves it. Only this
                // change reaches the file; other unsaved changes to this instance are not written.
                // If loading gives null, the file stays unchanged while the in-memory list is
                // already updated.
                ConfigurationProfile currentProfileForSaving = Configuration.LoadConfigurationProfile(System.IO.Path.Combine(Configuration.ConfigurationProfileDirectory, Name + Configuration.ConfigFileExtension));
                if (currentProfileForSaving != null)
                {
                    currentProfileForSaving.AddProjectToRecentProjects(path, false);
                    Configuration.SaveConfigurationProfile(currentProfileForSaving);
                }
            }
        }
        #endregion methods
    }
}

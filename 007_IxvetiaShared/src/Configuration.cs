using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Shared
{
    /// <summary>
    /// Process-wide settings: program identity, directories, the WCF and http timeouts and the
    /// refresh intervals (the ConfigurationProfile setters publish them here), and the loading
    /// and saving of the settings profiles and of the application user configuration.
    /// </summary>
    public static class Configuration
    {
        private static readonly log4net.ILog log = new DefaultLoggerAdapter(typeof(Configuration));

        /// <summary>
        /// The program this process runs as, passed to Init.
        /// </summary>
        public enum ProgramType
        {
            IxvetiaStandalone,
            MapsArcMap,
            PRO
        }

        #region identity
        public static bool IsTestMode { get; set; }

        public static bool IsDev { get; set; }

        public static int ProcessId { get; } = Process.GetCurrentProcess().Id;

        public static string VersionNumber
        {
            get { return typeof(Configuration).Assembly.GetName().Version.ToString(); }
        }

        public static string MajorVersionNumber
        {
            get { return typeof(Configuration).Assembly.GetName().Version.Major.ToString(CultureInfo.InvariantCulture); }
        }

        public static readonly string IXVETIAText = "Ixvetia";

        public static string IXVETIAUserAgent
        {
            get { return IXVETIAText + "/" + VersionNumber; }
        }

        public static string IXVETIAVersionTextLongVersion
        {
            get { return IXVETIAText + " " + VersionNumber; }
        }

        public static string IXVETIASupportsText
        {
            get { return IXVETIAText + " " + MajorVersionNumber; }
        }

        public static string WOAStandaloneVersionText
        {
            get { return IXVETIAText + " Standalone " + VersionNumber; }
        }

        public static string WOAMapsVersionText
        {
            get { return IXVETIAText + " Connector " + VersionNumber; }
        }

        public static string WOAMapsVersionTextLongVersion
        {
            get { return IXVETIAText + " Connector " + typeof(Configuration).Assembly.GetName().Version; }
        }

        /// <summary>
        /// Two-letter code (lower case) of the installation's language; "de" selects German
        /// defaults. Taken from the user's UI culture.
        /// </summary>
        public static string RegistryDefaultCountry { get; set; } = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();

        /// <summary>
        /// Creates the directories of the program when missing.
        /// </summary>
        public static void Init(ProgramType programType)
        {
            Directory.CreateDirectory(WOAuthorAppDirectoryData);
            Directory.CreateDirectory(WOAuthorAppDirectoryLogs);
            Directory.CreateDirectory(ConfigurationProfileDirectory);
        }
        #endregion

        #region directories
        /// <summary>
        /// Root of the program's own files (profiles, data, logs) in the user's application data.
        /// </summary>
        public static string WOAuthorAppDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), IXVETIAText);

        public static string WOAuthorAppDirectoryData
        {
            get { return Path.Combine(WOAuthorAppDirectory, "Data"); }
        }

        public static string WOAuthorAppDirectoryLogs
        {
            get { return Path.Combine(WOAuthorAppDirectory, "Logs"); }
        }

        /// <summary>
        /// Cache of the schema keys; created when missing.
        /// </summary>
        public static string WOAuthorAppDirectorySchemaCache
        {
            get { return Directory.CreateDirectory(Path.Combine(WOAuthorAppDirectoryData, "SchemaCache")).FullName; }
        }

        public static string WOAuthorAppDirectoryUIData
        {
            get { return Path.Combine(WOAuthorAppDirectoryData, "UI"); }
        }

        public static string WOAuthorAppDirectoryUIDataCommon
        {
            get { return Directory.CreateDirectory(Path.Combine(WOAuthorAppDirectoryUIData, "Common")).FullName; }
        }

        public static string WOAuthorAppDirectoryUIDataGoLiveStaging
        {
            get { return Directory.CreateDirectory(Path.Combine(WOAuthorAppDirectoryUIData, "GoLiveStaging")).FullName; }
        }

        public static string WOAuthorAppDirectoryUIDataValidationErrors
        {
            get { return Directory.CreateDirectory(Path.Combine(WOAuthorAppDirectoryUIData, "ValidationErrors")).FullName; }
        }

        public static string ConfigurationUMDBBackupDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(WOAuthorAppDirectoryData, "UMDBBackup")).FullName; }
        }

        /// <summary>
        /// Sub-paths tried below a chosen WebOffice folder to reach the projects folder.
        /// </summary>
        public static readonly string WOProjectPathEnhancement1 = "projects";
        public static readonly string WOProjectPathEnhancement2 = Path.Combine("configuration", "projects");
        public static readonly string WOProjectPathEnhancement3 = Path.Combine("classes", "configuration", "projects");
        public static readonly string WOProjectPathEnhancement4 = Path.Combine("WEB-INF", "classes", "configuration", "projects");

        public static string ConfigurationProfileDirectory
        {
            get { return Path.Combine(WOAuthorAppDirectory, "ConfigurationProfiles"); }
        }

        public static string ApplicationUserConfigurationFile
        {
            get { return Path.Combine(WOAuthorAppDirectory, "ApplicationUserConfiguration" + ConfigFileExtension); }
        }

        public static readonly string ConfigFileExtension = ".json";

        public static readonly string DefaultProfileName = "Default";
        #endregion

        #region web
        public static readonly string WODocumentationPage = "https://docs.weboffice.example/";
        #endregion

        #region connectors and WCF
        public static double WcfApiVersion { get; set; } = 1.0;

        public static bool IsWcfHttpModeActivated { get; set; }

        /// <summary>
        /// Number of ports tried by the WCF hosts, from their first port on.
        /// </summary>
        public static int WCFPortNr { get; set; } = 10;

        /// <summary>
        /// Multicast group and port of the connector discovery beacon; TTL 1 keeps it in the
        /// local network.
        /// </summary>
        public static IPEndPoint WcfDiscoveryEndpoint { get; set; } = new IPEndPoint(IPAddress.Parse("239.255.42.99"), 18786);

        public static short WCFDiscoveryTTL { get; set; } = 1;

        public static bool IsShowPingArcGisProArcMapDebugInformation { get; set; }

        /// <summary>
        /// Separates a feature layer's identifier from its depth-first number.
        /// </summary>
        public static string FeatureLayerPostFix { get; set; } = "#";
        #endregion

        #region xml model and umdb
        public static bool IsKeyGeneratedByNameStartWithId { get; set; }

        public static bool IsXmlWarnProblem { get; set; }

        public static bool IsDoUMDBVersionCheck { get; set; } = true;

        public static int MaxDegreeOfParallelismProcessorHalf
        {
            get { return Math.Max(1, Environment.ProcessorCount / 2); }
        }
        #endregion

        #region user activity
        /// <summary>
        /// Time of the last click (Unix ms), set by the program; starts at the process start.
        /// </summary>
        public static long LastClickTimestampMs { get; set; } = TimeHelper.ToUnixTimestampMs();

        /// <summary>
        /// True when the last click is longer ago than IsIdleTime.
        /// </summary>
        public static bool IsIdleMode
        {
            get { return TimeHelper.ToUnixTimestampMs() - LastClickTimestampMs > IsIdleTime.TotalMilliseconds; }
        }

        public static double CurrentDPIScaleFactor { get; set; } = 1.0;
        #endregion

        #region timeouts and intervals (set by ConfigurationProfile)
        public static TimeSpan TimeOutWCFClient { get; set; } = TimeSpan.FromSeconds(4);
        public static TimeSpan TimeOutWCFClientServerManager { get; set; } = TimeSpan.FromMinutes(5);
        public static TimeSpan TimeOutWCFClientRestApi { get; set; } = TimeSpan.FromSeconds(100);
        public static TimeSpan WcfClientDiscoveryTimeout { get; set; } = TimeSpan.FromMilliseconds(3500);
        public static TimeSpan BroadcastWCFClient { get; set; } = TimeSpan.FromMilliseconds(500);
        public static TimeSpan RefreshCheckWebOffice { get; set; } = TimeSpan.FromMinutes(10);
        public static TimeSpan RefreshArcMapConnectorMapMs { get; set; } = TimeSpan.FromSeconds(20);
        public static TimeSpan RefreshArcMapConnectorProMs { get; set; } = TimeSpan.FromMinutes(7);
        public static TimeSpan RefreshArcMapConnectorHttpServiceMs { get; set; } = TimeSpan.FromSeconds(30);
        public static TimeSpan RefreshArcMapConnectorHttpServiceServicesMs { get; set; } = TimeSpan.FromMinutes(3);
        public static TimeSpan RefreshArcMapConnectorHttpKeepInQueueMs { get; set; } = TimeSpan.FromMinutes(2);
        public static TimeSpan RefreshEnforceLoadWcfConnectedServiceIDs { get; set; } = TimeSpan.FromSeconds(15);
        public static TimeSpan RefreshWCFClientConnectedMapMs { get; set; } = TimeSpan.FromSeconds(1);
        public static int TimeOutWCFClientConnectedMapMs { get; set; } = 5000;
        public static TimeSpan RefreshWcfIdleAfterNoRenewServices { get; set; } = TimeSpan.FromMinutes(2);
        public static TimeSpan RefreshXmlValidationAgainstXsd { get; set; } = TimeSpan.FromMinutes(2);
        public static TimeSpan IsIdleTime { get; set; } = TimeSpan.FromMinutes(13);

        /// <summary>
        /// Timeout of http requests in ms; null keeps the HttpWebRequest default.
        /// </summary>
        public static int? DefaultHttpTimeoutMs { get; set; }

        /// <summary>
        /// Timeout of the publish (reload) request in ms.
        /// </summary>
        public static int HttpTimeoutPublishMs { get; set; } = 300000;

        /// <summary>
        /// Parallel http connections per server (ServicePointManager.DefaultConnectionLimit).
        /// </summary>
        public static int TcpConnectionLimit { get; set; } = 20;
        #endregion

        #region profiles
        /// <summary>
        /// True when no profile file existed at the first LoadConfigurationProfile call.
        /// </summary>
        public static bool IsNoProfileHaveBeenExistingWhenLoading { get; private set; }

        /// <summary>
        /// Names of the saved profiles (file names without extension), sorted.
        /// </summary>
        public static List<string> ConfigurationProfiles
        {
            get
            {
                if (!Directory.Exists(ConfigurationProfileDirectory))
                {
                    return new List<string>();
                }
                return Directory.GetFiles(ConfigurationProfileDirectory, "*" + ConfigFileExtension)
                    .Select(Path.GetFileNameWithoutExtension)
                    .OrderBy(n => n, System.StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
        }

        public static string GetConfigurationProfileNameFromPath(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Loads the profile file at path and names it after the file. Without a path the profile
        /// selected in the application user configuration is loaded; when no profile exists yet, a
        /// default profile is made and saved. Returns null when the file is missing or unreadable.
        /// </summary>
        public static ConfigurationProfile LoadConfigurationProfile(string path = null)
        {
            if (path == null)
            {
                if (ConfigurationProfiles.Count <= 0)
                {
                    IsNoProfileHaveBeenExistingWhenLoading = true;
                    ConfigurationProfile profile = new ConfigurationProfile().SetDefaultConfiguration();
                    profile.SetName(DefaultProfileName);
                    SaveConfigurationProfile(profile);
                }
                if (!ConfigurationProfiles.Contains(ApplicationUserConfiguration.SelectedUserConfigurationName))
                {
                    ApplicationUserConfiguration.SetDefaultConfiguration();
                }
                string name = ApplicationUserConfiguration.SelectedUserConfigurationName;
                path = Path.Combine(ConfigurationProfileDirectory, name + ConfigFileExtension);
            }
            try
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                ConfigurationProfile profile = JsonConvert.DeserializeObject<ConfigurationProfile>(File.ReadAllText(path));
                profile?.SetName(GetConfigurationProfileNameFromPath(path));
                return profile;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }

        public static ConfigurationProfile GetProfileByName(string name)
        {
            return LoadConfigurationProfile(Path.Combine(ConfigurationProfileDirectory, name + ConfigFileExtension));
        }

        /// <summary>
        /// Writes the profile to the profile directory, into the file named after the profile.
        /// </summary>
        public static void SaveConfigurationProfile(ConfigurationProfile configurationProfile)
        {
            Directory.CreateDirectory(ConfigurationProfileDirectory);
            File.WriteAllText(Path.Combine(ConfigurationProfileDirectory, configurationProfile.GetName() + ConfigFileExtension),
                JsonConvert.SerializeObject(configurationProfile, Formatting.Indented));
        }

        /// <summary>
        /// Loads the named profile into the given instance (isSave false) or saves the instance
        /// under that name (isSave true); either way the profile becomes the selected one.
        /// </summary>
        public static void SetConfigurationProfile(ConfigurationProfile configurationProfile, string name, bool isSave)
        {
            if (isSave)
            {
                configurationProfile.SetName(name);
                SaveConfigurationProfile(configurationProfile);
            }
            else
            {
                string path = Path.Combine(ConfigurationProfileDirectory, name + ConfigFileExtension);
                JsonConvert.PopulateObject(File.ReadAllText(path), configurationProfile,
                    new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
                configurationProfile.SetName(name);
            }
            ApplicationUserConfiguration.SelectedUserConfigurationName = name;
            SaveApplicationUserConfiguration();
        }

        public static bool IsConfigurationProfileExisting(string path)
        {
            string name = GetConfigurationProfileNameFromPath(path);
            return ConfigurationProfiles.Any(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Copies the profile file into the profile directory (an existing profile of that name is
        /// overwritten) and returns the path of the copy.
        /// </summary>
        public static string ImportConfigurationProfile(string path)
        {
            Directory.CreateDirectory(ConfigurationProfileDirectory);
            string target = Path.Combine(ConfigurationProfileDirectory, GetConfigurationProfileNameFromPath(path) + ConfigFileExtension);
            File.Copy(path, target, true);
            return target;
        }

        /// <summary>
        /// Reads the profile file and throws when it is no readable profile.
        /// </summary>
        public static ConfigurationProfile TestLoadConfigurationProfile(string path)
        {
            ConfigurationProfile profile = JsonConvert.DeserializeObject<ConfigurationProfile>(File.ReadAllText(path));
            if (profile == null)
            {
                throw new InvalidDataException(path);
            }
            return profile;
        }

        public static void ExportConfigurationProfile(string name, string file)
        {
            File.Copy(Path.Combine(ConfigurationProfileDirectory, name + ConfigFileExtension), file, true);
        }

        /// <summary>
        /// Copies every profile file into the directory.
        /// </summary>
        public static void ExportConfigurationProfiles(string directory)
        {
            Directory.CreateDirectory(directory);
            foreach (string name in ConfigurationProfiles)
            {
                ExportConfigurationProfile(name, Path.Combine(directory, name + ConfigFileExtension));
            }
        }

        /// <summary>
        /// Deletes the profile file; when it was the selected profile, the default choice of
        /// ApplicationUserConfiguration.SetDefaultConfiguration applies.
        /// </summary>
        public static void DeleteConfigurationProfile(string name)
        {
            File.Delete(Path.Combine(ConfigurationProfileDirectory, name + ConfigFileExtension));
            if (string.Equals(ApplicationUserConfiguration.SelectedUserConfigurationName, name))
            {
                ApplicationUserConfiguration.SetDefaultConfiguration();
                SaveApplicationUserConfiguration();
            }
        }

        /// <summary>
        /// Renames the profile file; a selected profile stays selected under its new name.
        /// </summary>
        public static void RenameConfigurationProfile(string oldName, string newName)
        {
            File.Move(Path.Combine(ConfigurationProfileDirectory, oldName + ConfigFileExtension),
                Path.Combine(ConfigurationProfileDirectory, newName + ConfigFileExtension));
            if (string.Equals(ApplicationUserConfiguration.SelectedUserConfigurationName, oldName))
            {
                ApplicationUserConfiguration.SelectedUserConfigurationName = newName;
                SaveApplicationUserConfiguration();
            }
        }

        /// <summary>
        /// Null when the name can be used for a rename, else the (localised) reason: empty, not
        /// usable as a file name, or the name of another existing profile (ignoring case).
        /// </summary>
        public static string ValidateConfigurationProfileNameForRename(string input, string currentName, List<string> existingNames)
        {
            string name = input?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_RENAME_EMPTY");
            }
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_RENAME_INVALID");
            }
            if (!string.Equals(name, currentName, StringComparison.OrdinalIgnoreCase)
                && existingNames != null
                && existingNames.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format(GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_RENAME_EXISTS"), name);
            }
            return null;
        }
        #endregion

        #region project languages
        private static readonly string[] ProjectLanguageCodes = { "de", "en", "fr", "it", "es", "nl", "pl", "cs" };

        /// <summary>
        /// Display names (in their own language) of the languages a project can be translated to.
        /// </summary>
        public static List<string> ProjectLanguages
        {
            get { return ProjectLanguageCodes.Select(GetProjectLanguageKey).ToList(); }
        }

        /// <summary>
        /// Display name of a two-letter language code ("de" gives "Deutsch"); an unknown code is
        /// returned as it is.
        /// </summary>
        public static string GetProjectLanguageKey(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return code;
            }
            try
            {
                string nativeName = new CultureInfo(code).NativeName;
                return char.ToUpper(nativeName[0]) + nativeName.Substring(1);
            }
            catch (CultureNotFoundException)
            {
                return code;
            }
        }

        /// <summary>
        /// Two-letter code of a display name from ProjectLanguages; other text is returned as it is.
        /// </summary>
        public static string GetProjectLanguageCode(string key)
        {
            return ProjectLanguageCodes.FirstOrDefault(c => string.Equals(GetProjectLanguageKey(c), key)) ?? key;
        }
        #endregion

        #region application user configuration
        private static ApplicationUserConfiguration _applicationUserConfiguration;

        /// <summary>
        /// Read from its file on first use; a missing or unreadable file gives a new one.
        /// </summary>
        public static ApplicationUserConfiguration ApplicationUserConfiguration
        {
            get
            {
                if (_applicationUserConfiguration == null)
                {
                    try
                    {
                        if (File.Exists(ApplicationUserConfigurationFile))
                        {
                            _applicationUserConfiguration = JsonConvert.DeserializeObject<ApplicationUserConfiguration>(File.ReadAllText(ApplicationUserConfigurationFile));
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    if (_applicationUserConfiguration == null)
                    {
                        _applicationUserConfiguration = new ApplicationUserConfiguration();
                    }
                }
                return _applicationUserConfiguration;
            }
            set { _applicationUserConfiguration = value; }
        }

        public static void SaveApplicationUserConfiguration()
        {
            Directory.CreateDirectory(WOAuthorAppDirectory);
            File.WriteAllText(ApplicationUserConfigurationFile, JsonConvert.SerializeObject(ApplicationUserConfiguration, Formatting.Indented));
        }
        #endregion
    }
}

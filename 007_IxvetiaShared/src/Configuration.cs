using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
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
        /// The program this process runs as; set once by Init.
        /// </summary>
        public enum ProgramType
        {
            IxvetiaStandalone,
            MapsArcMap,
            PRO
        }

        #region identity
        public static ProgramType CurrentProgramType { get; private set; } = ProgramType.IxvetiaStandalone;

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

        /// <summary>
        /// Two-letter country of the installation; "de" selects German defaults.
        /// </summary>
        public static string RegistryDefaultCountry { get; set; } = RegionInfo.CurrentRegion.TwoLetterISORegionName;

        /// <summary>
        /// Sets the program type; the directories of the program are created when missing.
        /// </summary>
        public static void Init(ProgramType programType)
        {
            CurrentProgramType = programType;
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

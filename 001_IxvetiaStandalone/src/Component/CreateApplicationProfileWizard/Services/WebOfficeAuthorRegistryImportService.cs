/*
 * Reads profiles stored in the current user's registry and turns each one into a
 * WebOfficeAuthorImportItem for the application-profile wizard. GetAllWebOfficeProfiles walks the
 * subkeys under the profiles path and fills general settings from each profile's Settings subkey
 * with SetDefaultSettings. SetUmdbIfExisting then reads the UM subkey and lets one of four
 * database-specific methods add user-management connection data. Missing values fall back to
 * defaults instead of failing, and errors are logged per profile, so one broken profile does not
 * stop the rest.
 */
using log4net;
using Newtonsoft.Json;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.RegistryKey;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;
using Ixvetia.Standalone.Shared.Validation;
using Ixvetia.XmlModel.Bralemex;
using System;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services
{
    public class WebOfficeAuthorRegistryImportService : IWebOfficeAuthorRegistryImportService
    {
        /// <summary>
        /// Used only for error logging in GetAllWebOfficeProfiles.
        /// </summary>
        private ILog _Logger = new DefaultLoggerAdapter(typeof(WebOfficeAuthorRegistryImportService));
        /// <summary>
        /// Path pieces are joined by plain concatenation: REG_PATH + REG_PATH_PROFILES gives the
        /// profiles key, and a profile name followed by REG_PATH_SETTINGS or REG_PATH_UM gives that
        /// profile's subkeys relative to the profiles key. Each suffix piece carries its own
        /// leading backslash.
        /// </summary>
        public static readonly string REG_PATH_PROFILES = @"\Profiles";
        public static readonly string REG_PATH_SETTINGS = @"\Settings";
        public static readonly string REG_PATH_UM = @"\UM";
        /// <summary>
        /// Resolved under registry.CurrentUser; the section and field names below are looked up
        /// inside a profile's Settings and UM keys, and several fields share one name, such as Pwd.
        /// </summary>
        public static readonly string REG_PATH = @"Software\BRALEMEX\WebAuthor10";
        /// <summary>Name of SQLite section of Registry.</summary>
        public static readonly string WO_SQLITE = "SQLite";
        /// <summary>Name of 'Pwd' field of SQLite section of Registry.</summary>
        public static readonly string WO_SQLITE_PWD = "Pwd";
        /// <summary>Name of 'File' field of SQLite section of Registry.</summary>
        public static readonly string WO_SQLITE_FILE = "File";
        /// <summary>Name of Oracle section of Registry.</summary>
        public static readonly string WO_ORACLE = "Oracle";
        /// <summary>Name of 'Schema' field of Oracle section of Registry.</summary>
        public static readonly string WO_ORACLE_SCHEMA = "Schema";
        /// <summary>Name of 'Pwd' field of Oracle section of Registry.</summary>
        public static readonly string WO_ORACLE_PWD = "Pwd";
        /// <summary>Name of 'Tsn' field of Oracle section of Registry.</summary>
        public static readonly string WO_ORACLE_TNS = "Tsn";
        /// <summary>Name of 'User' field of Oracle section of Registry.</summary>
        public static readonly string WO_ORACLE_USER = "User";
        /// <summary>Name of Access section of Registry.</summary>
        public static readonly string WO_ACCESS = "Access";
        /// <summary>Name of 'Mdb' field of Access section of Registry.</summary>
        public static readonly string WO_ACCESS_MDB = "Mdb";
        /// <summary>Name of 'Pwd' field of Access section of Registry.</summary>
        public static readonly string WO_ACCESS_PWD = "Pwd";
        /// <summary>Name of PostgreSQL section of Registry.</summary>
        public static readonly string WO_POSTGRESQL = "PostgreSQL";
        /// <summary>Name of 'Database' field of PostgreSQL section of Registry.</summary>
        public static readonly string WO_POSTGRESQL_DATABASE = "Database";
        /// <summary>Name of 'Pwd' field of PostgreSQL section of Registry.</summary>
        public static readonly string WO_POSTGRESQL_PWD = "Pwd";
        /// <summary>Name of 'Server' field of PostgreSQL section of Registry.</summary>
        public static readonly string WO_POSTGRESQL_SERVER = "Server";
        /// <summary>Name of 'User' field of PostgreSQL section of Registry.</summary>
        public static readonly string WO_POSTGRESQL_USER = "User";
        /// <summary>Name of SqlServer section of Registry.</summary>
        public static readonly string WO_SQLSERVER = "SqlServer";
        /// <summary>Name of 'Database' field of SqlServer section of Registry.</summary>
        public static readonly string WO_SQLSERVER_DATABASE = "Database";
        /// <summary>Name of 'Pwd' field of SqlServer section of Registry.</summary>
        public static readonly string WO_SQLSERVER_PWD = "Pwd";
        /// <summary>Name of 'Server' field of SqlServer section of Registry.</summary>
        public static readonly string WO_SQLSERVER_SERVER = "Server";
        /// <summary>Name of 'User' field of SqlServer section of Registry.</summary>
        public static readonly string WO_SQLSERVER_USER = "User";
        /// <summary>Name of 'Use' field of UM section of Registry.</summary>
        public static readonly string WO_USE = "Use";
        /// <summary>Name of 'Language' field of Settings section of Registry.</summary>
        public static readonly string WO_PROJECT_LANGUAGE = "Language";
        /// <summary>Name of 'UiLanguage' field of Settings section of Registry.</summary>
        public static readonly string WO_UI_LANGUAGE = "UiLanguage";
        /// <summary>Name of 'WorkDir' field of Settings section of Registry.</summary>
        public static readonly string WO_WORKDIR = "WorkDir";
        /// <summary>Name of 'WebAppUrl' field of Settings section of Registry.</summary>
        public static readonly string WO_WEBAPPURL = "WebAppUrl";
        /// <summary>Name of 'WebAppPwd' field of Settings section of Registry.</summary>
        public static readonly string WO_WEBAPPPWD = "WebAppPwd";
        /// <summary>Name of 'UmAdminUrl' field of Settings section of Registry.</summary>
        public static readonly string WO_UM_ADMIN_WEB_URL = "UmAdminUrl";
        /// <summary>Name of 'Technames' field of Settings section of Registry.</summary>
        public static readonly string WO_TECHNAMES = "Technames";

        /// <summary>
        /// Returns an empty list when the profiles key cannot be opened. After an error outside the
        /// per-profile loop it returns whatever was collected so far, so errors are logged rather
        /// than thrown. Null or empty subkey names are skipped.
        /// </summary>
        public List<WebOfficeAuthorImportItem> GetAllWebOfficeProfiles(IRegistry registry)
        {
            var importedList = new List<WebOfficeAuthorImportItem>();
            try
            {
                var profilesKey = registry.CurrentUser.CreateSubKey(REG_PATH + REG_PATH_PROFILES);
                if (profilesKey == null)
                {
                    return importedList;
                }

                foreach (var profile in profilesKey.GetSubKeyNames())
                {
                    if (string.IsNullOrEmpty(profile))
                    {
                        continue;
                    }
                    // The cleaned name is used only for the item's names; the registry lookups
                    // below keep the raw name, because the subkey is stored under it. A profile
                    // whose name holds a character not allowed in file names is therefore still
                    // found.
                    var validProfileName = StringHelper.ReplaceInvalidFileNameCharacters(profile);
                    try
                    {
                        var profileSettingsKey = profilesKey.CreateSubKey(profile + REG_PATH_SETTINGS);
                        if (profileSettingsKey == null)
                        {
                            continue;
                        }
                        // Creates the item by deserialising an empty JSON object, so it starts
                        // with whatever values the type has when Json.NET builds it from no input.
                        var profileToSet = JsonConvert.DeserializeObject<WebOfficeAuthorImportItem>("{}");
                        // Order matters: SetDefaultSettings resets IsUMSynchronised to false, and
                        // only the UM step that follows can turn it on.
                        SetDefaultSettings(profileToSet, profileSettingsKey, validProfileName);
                        SetUmdbIfExisting(profileToSet, profilesKey, profile);
                        importedList.Add(profileToSet);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Error($"GetAllWebOfficeProfiles(): {profile} - {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error($"GetAllWebOfficeProfiles(): {ex.Message}");
            }
            return importedList;
        }

        /// <summary>
        /// The key passed in is the profile's Settings subkey, despite the parameter name. Each
        /// value is read with as string, so a value stored with another registry type comes back
        /// null and takes the default just like a missing one.
        /// </summary>
        public void SetDefaultSettings(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string validProfileName)
        {
            var projectLanguage = profilesKey.GetValue(WO_PROJECT_LANGUAGE) as string;
            var uiLanguage = profilesKey.GetValue(WO_UI_LANGUAGE) as string;
            var projectPath = profilesKey.GetValue(WO_WORKDIR) as string;
            var url = profilesKey.GetValue(WO_WEBAPPURL) as string;
            var password = profilesKey.GetValue(WO_WEBAPPPWD) as string;
            var umAdminWebUrl = profilesKey.GetValue(WO_UM_ADMIN_WEB_URL) as string;
            var technames = profilesKey.GetValue(WO_TECHNAMES) as string;

            // An unset project language defaults to the German project language constant.
            if (string.IsNullOrEmpty(projectLanguage))
            {
                projectLanguage = BralemexSchemaConstants.LANGUAGE_GERMAN;
            }

            // The UI language is normalised in three steps: empty becomes the German culture, and
            // a two-letter code for German or English, compared after lowercasing, is widened to
            // its full culture. Any other value passes through unchanged, so an uppercase
            // two-letter English code ends as CULTURE_EN.
            if (string.IsNullOrEmpty(uiLanguage))
            {
                uiLanguage = GlobalisationSettings.CULTURE_DE;
            }

            if (string.Equals(uiLanguage.ToLower(), GlobalisationSettings.TWO_LETTER_DE))
            {
                uiLanguage = GlobalisationSettings.CULTURE_DE;
            }

            if (string.Equals(uiLanguage.ToLower(), GlobalisationSettings.TWO_LETTER_EN))
            {
                uiLanguage = GlobalisationSettings.CULTURE_EN;
            }

            if (string.IsNullOrEmpty(projectPath))
            {
                projectPath = "";
            }

            // An empty URL stays empty, but a non-empty URL that fails
            // WOUrlValidationRule.IsWebOfficeUrlOk is replaced by a fixed placeholder URL instead
            // of being kept.
            if (string.IsNullOrEmpty(url))
            {
                url = "";
            }
            else if (!WOUrlValidationRule.IsWebOfficeUrlOk(url))
            {
                url = "http://invalid-imported-url";
            }

            if (string.IsNullOrEmpty(umAdminWebUrl))
            {
                umAdminWebUrl = "";
            }

            if (string.IsNullOrEmpty(technames))
            {
                technames = "";
            }

            // The display name and the author name both take the cleaned profile name. The web app
            // password is the only value copied without a fallback, so it may be null.
            profileToSet.WebOfficeAuthorName = validProfileName;
            profileToSet.Name = validProfileName;
            profileToSet.ProjectLanguage = projectLanguage;
            profileToSet.Language = uiLanguage;
            profileToSet.WOProjectPath = projectPath;
            profileToSet.WOUrl = url;
            profileToSet.WOAdminPassword = password;
            profileToSet.WOUMAdminWebUrl = umAdminWebUrl;
            // Only the exact lowercase string true turns this on; True or 1 leave it false.
            profileToSet.IsTechnicalFieldNamesUsedInsteadAlias = string.Equals(technames, "true");
            // Reset here; SetUmdbIfExisting may set it back to true.
            profileToSet.IsUMSynchronised = false;
        }

        /// <summary>
        /// Reads the Use value from the profile's UM subkey and offers it to all four database
        /// methods. Each method compares it case-insensitively with its own section name, and since
        /// those names differ, at most one acts; for example, Use = postgresql selects the
        /// PostgreSQL branch. An empty Use, a missing UM key, or a Use naming any other section
        /// leaves the profile without user-management data. Exceptions here are swallowed, so the
        /// profile is still added with its general settings.
        /// </summary>
        public void SetUmdbIfExisting(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string registryProfileName)
        {
            try
            {
                var umKey = profilesKey.CreateSubKey(registryProfileName + REG_PATH_UM);
                if (umKey != null)
                {
                    var use = umKey.GetValue(WO_USE) as string;
                    if (string.IsNullOrEmpty(use))
                    {
                        return;
                    }
                    SetUmdbSqlServerIfExisting(profileToSet, umKey, use);
                    SetUmdbSQLiteIfExisting(profileToSet, umKey, use);
                    SetUmdbPostgreIfExisting(profileToSet, umKey, use);
                    SetUmdbOracleIfExisting(profileToSet, umKey, use);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Here the key is the UM subkey. User, database and server are required, and if any is
        /// empty the method returns without touching the profile, leaving IsUMSynchronised false in
        /// the import flow. The password is optional and may be stored as null. The server goes
        /// into UMServerFileOrTNS and the database into UMNameOrSchemaName, the shared fields that
        /// the other database methods also fill.
        /// </summary>
        public void SetUmdbSqlServerIfExisting(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string use)
        {
            if (string.Equals(use.ToLower(), WO_SQLSERVER.ToLower()))
            {
                var sqlServerKey = profilesKey.CreateSubKey(WO_SQLSERVER);
                if (sqlServerKey == null)
                {
                    return;
                }
                var database = sqlServerKey.GetValue(WO_SQLSERVER_DATABASE) as string;
                var password = sqlServerKey.GetValue(WO_SQLSERVER_PWD) as string;
                var server = sqlServerKey.GetValue(WO_SQLSERVER_SERVER) as string;
                var user = sqlServerKey.GetValue(WO_SQLSERVER_USER) as string;

                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(server))
                {
                    return;
                }
                profileToSet.IsUMSynchronised = true;
                profileToSet.UMDBTypeString = UmDbTypeHelper.UmDbTypeToString(UmDbType.MSSQL);
                profileToSet.UMServerFileOrTNS = server;
                profileToSet.UMUsername = user;
                profileToSet.UMPassword = password;
                profileToSet.UMNameOrSchemaName = database;
            }
        }

        /// <summary>
        /// SQLite needs only the file path, which goes into the same UMServerFileOrTNS field used
        /// for servers. Username and database name are not set, so they keep the values the item
        /// started with.
        /// </summary>
        public void SetUmdbSQLiteIfExisting(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string use)
        {
            if (string.Equals(use.ToLower(), WO_SQLITE.ToLower()))
            {
                var sqliteKey = profilesKey.CreateSubKey(WO_SQLITE);
                if (sqliteKey == null)
                {
                    return;
                }
                var file = sqliteKey.GetValue(WO_SQLITE_FILE) as string;
                var password = sqliteKey.GetValue(WO_SQLITE_PWD) as string;

                if (string.IsNullOrEmpty(file))
                {
                    return;
                }
                profileToSet.IsUMSynchronised = true;
                profileToSet.UMDBTypeString = UmDbTypeHelper.UmDbTypeToString(UmDbType.SQLite);
                profileToSet.UMServerFileOrTNS = file;
                profileToSet.UMPassword = password;
            }
        }

        /// <summary>
        /// Same required fields and field mapping as the SQL Server branch, but with the PostgreSQL
        /// section and type string.
        /// </summary>
        public void SetUmdbPostgreIfExisting(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string use)
        {
            if (string.Equals(use.ToLower(), WO_POSTGRESQL.ToLower()))
            {
                var postgreKey = profilesKey.CreateSubKey(WO_POSTGRESQL);
                if (postgreKey == null)
                {
                    return;
                }
                var database = postgreKey.GetValue(WO_POSTGRESQL_DATABASE) as string;
                var password = postgreKey.GetValue(WO_POSTGRESQL_PWD) as string;
                var server = postgreKey.GetValue(WO_POSTGRESQL_SERVER) as string;
                var user = postgreKey.GetValue(WO_POSTGRESQL_USER) as string;

                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(server))
                {
                    return;
                }
                profileToSet.IsUMSynchronised = true;
                profileToSet.UMDBTypeString = UmDbTypeHelper.UmDbTypeToString(UmDbType.PostgreSQL);
                profileToSet.UMServerFileOrTNS = server;
                profileToSet.UMUsername = user;
                profileToSet.UMPassword = password;
                profileToSet.UMNameOrSchemaName = database;
            }
        }

        /// <summary>
        /// Oracle uses a TNS value in place of a server and a schema in place of a database: the
        /// value read through WO_ORACLE_TNS fills UMServerFileOrTNS, and the schema fills
        /// UMNameOrSchemaName. User, schema and TNS value are all required.
        /// </summary>
        public void SetUmdbOracleIfExisting(WebOfficeAuthorImportItem profileToSet, IRegistryKey profilesKey, string use)
        {
            if (string.Equals(use.ToLower(), WO_ORACLE.ToLower()))
            {
                var oracleKey = profilesKey.CreateSubKey(WO_ORACLE);
                if (oracleKey == null)
                {
                    return;
                }
                var schema = oracleKey.GetValue(WO_ORACLE_SCHEMA) as string;
                var password = oracleKey.GetValue(WO_ORACLE_PWD) as string;
                var tzn = oracleKey.GetValue(WO_ORACLE_TNS) as string;
                var user = oracleKey.GetValue(WO_ORACLE_USER) as string;

                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(schema) || string.IsNullOrEmpty(tzn))
                {
                    return;
                }
                profileToSet.IsUMSynchronised = true;
                profileToSet.UMDBTypeString = UmDbTypeHelper.UmDbTypeToString(UmDbType.Oracle);
                profileToSet.UMServerFileOrTNS = tzn;
                profileToSet.UMUsername = user;
                profileToSet.UMPassword = password;
                profileToSet.UMNameOrSchemaName = schema;
            }
        }
    }
}

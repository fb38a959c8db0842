/*
 * Tests the user-management part of the registry import against an in-memory registry, where
 * MemoryKey and MemoryRegistry stand in for the registry interfaces. The test builds two profile
 * keys under the profiles path, and SetUmdbIfExisting reads each profile's UM settings into an
 * empty import item. Alpha names an SQLite file, so it ends up synchronised with that file. Beta
 * names no file and stays unsynchronised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.RegistryKey;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;
using Newtonsoft.Json;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the application-profile wizard imports the authoring tool's profiles from the registry.
    /// </summary>
    [TestFixture]
    public class WebOfficeAuthorRegistryImportServiceTest
    {
        /// <summary>In-memory registry key: values and sub keys by name, paths split at '\'.</summary>
        private class MemoryKey : IRegistryKey
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            /// <summary>
            /// Sub key names match whatever their case, while value names in Values match exactly.
            /// </summary>
            private readonly Dictionary<string, MemoryKey> _subKeys = new Dictionary<string, MemoryKey>(StringComparer.OrdinalIgnoreCase);

            public IRegistryKey CreateSubKey(string path) => Key(path);

            public MemoryKey Key(string path)
            {
                var key = this;
                // Empty parts are dropped, so leading, trailing or doubled backslashes are
                // ignored, and an empty path returns this key itself.
                foreach (var part in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A missing part is created on the way, so Key and CreateSubKey both read and
                    // build keys and never return null.
                    if (!key._subKeys.TryGetValue(part, out var child))
                    {
                        key._subKeys[part] = child = new MemoryKey();
                    }
                    key = child;
                }
                return key;
            }

            /// <summary>
            /// A missing value reads as null, and GetValueAsString also gives null for a value that
            /// is not a string.
            /// </summary>
            public object GetValue(string name) => Values.TryGetValue(name, out var value) ? value : null;

            public string GetValueAsString(string name) => GetValue(name) as string;

            public string[] GetSubKeyNames() => _subKeys.Keys.ToArray();
        }

        private class MemoryRegistry : IRegistry
        {
            public MemoryKey Root { get; } = new MemoryKey();

            /// <summary>
            /// The current-user hive is the root key itself, so paths opened through CurrentUser
            /// start directly below Root.
            /// </summary>
            public IRegistryKey CurrentUser => Root;
        }

        /// <summary>
        /// GetAllWebOfficeProfiles also reads the general settings through SetDefaultSettings, which checks the URL with
        /// 005's WOUrlValidationRule (a WPF ValidationRule that Mono cannot load), so the test drives the user-management
        /// part of the import, which reads the registry only.
        /// </summary>
        [Test]
        public void ImportsTheSqliteUserManagementDatabaseOfAProfileOnlyWhenItNamesAFile()
        {
            var registry = new MemoryRegistry();
            var profiles = registry.Root.Key(@"Software\BRALEMEX\WebAuthor10\Profiles");
            profiles.Key(@"Alpha\UM").Values["Use"] = "SQLite";
            profiles.Key(@"Alpha\UM\SQLite").Values["File"] = @"C:\um\umdb.sqlite";
            profiles.Key(@"Alpha\UM\SQLite").Values["Pwd"] = "stored";
            // Beta selects SQLite but has no SQLite sub key with a File value, which the import
            // must not mark as synchronised.
            profiles.Key(@"Beta\UM").Values["Use"] = "SQLite";
            var service = new WebOfficeAuthorRegistryImportService();
            var alpha = JsonConvert.DeserializeObject<WebOfficeAuthorImportItem>("{}");
            var beta = JsonConvert.DeserializeObject<WebOfficeAuthorImportItem>("{}");

            service.SetUmdbIfExisting(alpha, registry.CurrentUser.CreateSubKey(@"Software\BRALEMEX\WebAuthor10\Profiles"), "Alpha");
            service.SetUmdbIfExisting(beta, registry.CurrentUser.CreateSubKey(@"Software\BRALEMEX\WebAuthor10\Profiles"), "Beta");

            Assert.That(alpha.IsUMSynchronised, Is.True);
            Assert.That(alpha.UMDBTypeString, Is.EqualTo(UmDbTypeHelper.UmDbTypeToString(UmDbType.SQLite)));
            Assert.That(alpha.UMServerFileOrTNS, Is.EqualTo(@"C:\um\umdb.sqlite"));
            Assert.That(beta.IsUMSynchronised, Is.False);
        }
    }
}

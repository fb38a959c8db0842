/*
 * Checks that configuration profiles survive a save and reload and that recent projects are
 * written straight into the profile file. Also checks that selecting a profile copies it into a
 * running instance and records the choice, and that defaults depend on the registry country. SetUp
 * points the static Configuration.WOAuthorAppDirectory at a fresh random folder, so each test
 * starts with no profiles. TearDown restores that directory, clears the cached user configuration
 * and deletes the folder.
 */
using System.IO;
using Ixvetia.Globalisation.Settings;
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class ConfigurationProfileTests
    {
        private string _directory;
        private string _oldDirectory;

        [SetUp]
        public void SetUp()
        {
            _oldDirectory = Configuration.WOAuthorAppDirectory;
            _directory = Path.Combine(Path.GetTempPath(), "Ixvetia.Shared.Tests", Path.GetRandomFileName());
            Configuration.WOAuthorAppDirectory = _directory;
        }

        [TearDown]
        public void TearDown()
        {
            Configuration.WOAuthorAppDirectory = _oldDirectory;
            // Cleared so the profile selection recorded by one test is not seen by the next.
            Configuration.ApplicationUserConfiguration = null;
            // Not every test writes files, so the folder may not exist.
            if (Directory.Exists(_directory))
            {
                Directory.Delete(_directory, true);
            }
        }

        [Test]
        public void SavedProfileLoadsWithItsValuesAndFileName()
        {
            var profile = new ConfigurationProfile().SetDefaultConfiguration();
            profile.SetName("Test");
            profile.WOUrl = "http://127.0.0.1:8080/weboffice";
            profile.TimeOutWCFClient = 9;
            profile.CurrentWebOfficeRestAccessToken = "bearer-token-in-memory";
            Configuration.SaveConfigurationProfile(profile);

            var loaded = Configuration.GetProfileByName("Test");

            Assert.AreEqual("Test", loaded.GetName());
            Assert.AreEqual("http://127.0.0.1:8080/weboffice", loaded.WOUrl);
            Assert.AreEqual(9, loaded.TimeOutWCFClient);
            CollectionAssert.Contains(Configuration.ConfigurationProfiles, "Test");
            // The access token is set on the profile but must not appear in the saved JSON.
            StringAssert.DoesNotContain("bearer-token-in-memory", File.ReadAllText(Path.Combine(Configuration.ConfigurationProfileDirectory, "Test.json")));
        }

        [Test]
        public void AddProjectToRecentProjectsWritesTheEntryIntoTheProfileFile()
        {
            var profile = new ConfigurationProfile().SetDefaultConfiguration();
            profile.SetName("Recent");
            Configuration.SaveConfigurationProfile(profile);

            // No explicit save follows these calls, so the reload below only sees the entries if
            // each call writes the file itself.
            profile.AddProjectToRecentProjects("a.xml");
            profile.AddProjectToRecentProjects("b.xml");
            profile.AddProjectToRecentProjects("a.xml");

            // Adding a.xml a second time leaves one entry for it, giving a, b.
            CollectionAssert.AreEqual(new[] { "a.xml", "b.xml" }, Configuration.GetProfileByName("Recent").RecentProjects);
        }

        [Test]
        public void SelectingAProfileLoadsItIntoTheRunningInstance()
        {
            var other = new ConfigurationProfile().SetDefaultConfiguration();
            other.SetName("Other");
            other.WOUrl = "http://127.0.0.1/other";
            other.RecentProjects = new System.Collections.Generic.List<string> { "x.xml" };
            Configuration.SaveConfigurationProfile(other);
            var running = new ConfigurationProfile().SetDefaultConfiguration();
            running.RecentProjects = new System.Collections.Generic.List<string> { "old.xml" };

            // The values of the saved Other profile replace those of running in place.
            Configuration.SetConfigurationProfile(running, "Other", false);

            Assert.AreEqual("Other", running.GetName());
            Assert.AreEqual("http://127.0.0.1/other", running.WOUrl);
            // old.xml is gone, so the recent list is replaced, not merged.
            CollectionAssert.AreEqual(new[] { "x.xml" }, running.RecentProjects);
            Assert.AreEqual("Other", Configuration.ApplicationUserConfiguration.SelectedUserConfigurationName);
        }

        /// <summary>
        /// DE gives German as project language, while AT falls back to English.
        /// </summary>
        [TestCase("DE", "de")]
        [TestCase("AT", "en")]
        public void DefaultProfileTakesTheProjectLanguageFromTheCountry(string country, string language)
        {
            string oldCountry = Configuration.RegistryDefaultCountry;
            Configuration.RegistryDefaultCountry = country;
            try
            {
                var profile = new ConfigurationProfile().SetDefaultConfiguration();

                Assert.AreEqual(language, profile.ProjectLanguage);
                Assert.AreEqual(4, profile.TimeOutWCFClient);
            }
            finally
            {
                // Restored in finally because the country is static and would otherwise leak into
                // later tests when an assertion fails.
                Configuration.RegistryDefaultCountry = oldCountry;
            }
        }
    }
}

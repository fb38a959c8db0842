using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.ProjectAdapter;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The UMDB jobs on the PostgreSQL UMDBs of .ci/postgres.sh (UMDB_PG_* settings, as the 022 tests read them; the
    /// recover replaces UMDB_PG_DATABASE3, default umdb3, which only these tests use), through the window's user
    /// management service logged in as the settings' connect logs in (UmdbSettingsBaseService.CreateUMDBConnectionIntern).
    /// The ribbon actions take ProjectViewModel and run their work in a lambda that first sets the busy cursor
    /// (PresentationCore): Mono has neither, so export and recover start at the adapter calls of that lambda; the save
    /// starts at the adapter call of XmlTreeViewProjectService.SynchroniseUmdb, whose callbacks read the project tree
    /// (XmlTreeViewModel, whose members name WPF types).
    /// </summary>
    [TestFixture]
    public class RibbonUmdbJobsTest : ProjectWindowFixture
    {
        private UserManagementService _umdb;
        private List<string> _status;

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        private UserManagementConnection Connection => (UserManagementConnection)_umdb.ConnectionService;

        /// <summary>
        /// The window profile's UMDB settings as the application settings enter them, and the settings' connect.
        /// </summary>
        private void ConnectTo(string database)
        {
            if (Setting("UMDB_PG_DISABLED", "") == "1")
                Assert.Ignore("UMDB_PG_DISABLED=1: no PostgreSQL UMDB");
            UmdbConstants.DefaultServerPostgreSqlPort = Setting("UMDB_PG_PORT", "55432");
            Profile.IsUMSynchronised = true;
            Profile.UMDBTypeString = "PostgreSQL";
            Profile.UMServerFileOrTNS = Setting("UMDB_PG_HOST", "127.0.0.1");
            Profile.UMNameOrSchemaName = database;
            Profile.UMUsername = Setting("UMDB_PG_USER", "umdb");
            Profile.UMPassword = new CFacade().EP(Setting("UMDB_PG_PASSWORD", "umdb"), Ixvetia.Shared.CLib.Environment.WO_UMDB);
            _umdb = Shell.Resolve<UserManagementService>();
            _status = new List<string>();
            Assert.IsTrue(new UserManagementProjectAdapter().Login(Profile, _umdb.ConnectionService));
        }

        [TearDown]
        public void Logout()
        {
            _umdb?.ConnectionService.Logout(true);
            _umdb = null;
        }

        private static string Unique(string prefix) => prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        [Test]
        public void SaveWritesTheProjectIntoTheUmdb()
        {
            ConnectTo(Setting("UMDB_PG_DATABASE", "umdb"));
            string projectId = Unique("prj");
            var project = OpenProject(projectId);

            // as XmlTreeViewProjectService.SynchroniseUmdb saves a window with no connected map: no default extent, no
            // service available from a connector, no connector layers
            new UserManagementProjectAdapter().SaveProject(Profile, project, _umdb, false, () => null, (service, url, rest) => false,
                (service, url, feature) => new Dictionary<string, LayerInformationForUserManagement>(), element => { }, false);

            Assert.IsTrue(((TestMockNotificationService)Shell.Resolve<INotificationService>()).ContainsMessage(Ixvetia.Globalisation.Constants.SynchroniseUmdbFinished));
            Assert.AreEqual("Roads and rivers", Connection.GeoUserManagement.FindProjects(projectId, null).Single().Description);
        }

        /// <summary>
        /// The export's file, named as its save dialog names it (RibbonActionExportUmdb) but ending .sqlite: the dialog
        /// offers .xml (LogInModeImportExport.ExportXml), for which 022 opens no file ("not implemented"), and lists all
        /// files, so the user picks the name.
        /// </summary>
        private string Export()
        {
            string file = Path.Combine(TempDirectory, UserManagementImportExport.GenerateUmdbFileName("", false, LogInModeImportExport.ExportSqlite));
            Assert.AreEqual(file, new UserManagementProjectAdapter().ExportToFileThreaded(_umdb, file, _status.Add), string.Join("\n", _status));
            return file;
        }

        /// <summary>
        /// A map in the UMDB that only the export and recover tests replace.
        /// </summary>
        private string MapInUmdb3(string description)
        {
            ConnectTo(Setting("UMDB_PG_DATABASE3", "umdb3"));
            string map = Unique("map");
            Connection.GeoUserManagement.CreateMap(map, description);
            Connection.Commit();
            return map;
        }

        [Test]
        public void ExportWritesTheUmdbIntoTheOfferedFile()
        {
            string map = MapInUmdb3("exported");

            StringAssert.Contains(map, File.ReadAllText(Export()));
        }

        [Test]
        public void RecoverRestoresTheUmdbFromAnExport()
        {
            string map = MapInUmdb3("recovered");
            string file = Export();
            Connection.GeoUserManagement.FindMaps(map, "*").Single().Delete();
            Connection.Commit();

            // as RibbonActionRecoverUmdb's lambda counts it
            Assert.AreEqual(true, new UserManagementProjectAdapter().ImportXml(_umdb, file, _status.Add), string.Join("\n", _status));
            Assert.AreEqual("recovered", Connection.GeoUserManagement.FindMaps(map, "*").Single().Description);
        }
    }
}

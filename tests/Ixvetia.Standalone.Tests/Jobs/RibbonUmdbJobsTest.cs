using System.Collections.Generic;
using System.IO;
using System.Linq;
using bralemex.UserMgmt;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.UmDb.Tests;
using NUnit.Framework;
using Unity;
using Constants = Ixvetia.Globalisation.Constants;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The UMDB jobs on the PostgreSQL UMDBs of .ci/postgres.sh (UMDB_PG_* settings, UmdbTestEnvironment), through the window's user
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

        private UserManagementConnection Connection => (UserManagementConnection)_umdb.ConnectionService;

        /// <summary>
        /// The window profile's UMDB settings as the application settings enter them, and the settings' connect.
        /// </summary>
        private void ConnectTo(string database)
        {
            var umdb = UmdbTestEnvironment.Profile("test", database);
            Profile.IsUMSynchronised = true;
            Profile.UMDBTypeString = umdb.UMDBTypeString;
            Profile.UMServerFileOrTNS = umdb.UMServerFileOrTNS;
            Profile.UMNameOrSchemaName = database;
            Profile.UMUsername = umdb.UMUsername;
            Profile.UMPassword = umdb.UMPassword;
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

        /// <summary>
        /// As the tree's save (XmlTreeViewModel.ProjectSave) saves through XmlTreeViewProjectService.SynchroniseUmdb,
        /// whose callbacks give the connected main map's full extent and the connector's layers of a service. The
        /// project's name, its tools (the search application's and view role's access flags), the schema's export file
        /// types (the notebook's), the extent filter and the services' layers are written; a second save updates them.
        /// </summary>
        [Test]
        public void SaveWritesTheProjectIntoTheUmdbAndASecondSaveUpdatesIt()
        {
            ConnectTo(UmdbTestEnvironment.Database);
            string projectId = UmdbTestEnvironment.Unique("prj");
            // service m1 named anew each run (the UMDB is shared), without the overview map that the fixture's schema puts
            // among the map collection's services (the product's schema does not)
            var project = OpenProject(projectId, Project.Replace("services/roads/", $"services/{projectId}/").Replace(@"<overview-map ref-mapservice=""m2"" />", ""));
            var layers = new[] { "roads", "bridges" }.ToDictionary(l => l, l => new LayerInformationForUserManagement { LayerIdentifier = l });

            for (int save = 0; save < 2; save++)
            {
                new UserManagementProjectAdapter().SaveProject(Profile, project, _umdb, false, () => new[] { 10.0, 20.0, 30.0, 40.0 },
                    (service, url, rest) => true, (service, url, feature) => layers, element => { });
            }

            Assert.IsTrue(((TestMockNotificationService)Shell.Resolve<INotificationService>()).ContainsMessage(Constants.SynchroniseUmdbFinished));
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
            {
                var saved = check.FindProjects(projectId, null).Single();
                Assert.AreEqual("Roads and rivers", saved.Description);
                Assert.That(saved.Maps.Select(m => m.Layers.Select(l => l.Index)), Has.Exactly(2).EquivalentTo(layers.Keys));
                Assert.That(check.FindApplications(Constants.ApplicationBralemexToolSearch).Single().AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "tool-search", "tool-print" }));
                Assert.That(check.FindApplicationRoles(Constants.RoleBralemexToolSearchView).Single().AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "tool-search", "tool-print" }));
                Assert.That(check.FindApplications(Constants.ApplicationNotebook).Single().AccessFlags.Select(f => f.Name), Is.EquivalentTo(new[] { "pdf", "png" }));
                Assert.AreEqual(40.0, ((IGeoExtentFilter)check.FindFilters(projectId + Constants.ExtentFilterFull).Single()).MaxY);
            });
        }

        /// <summary>
        /// Export, then recover from its file (UMDB_PG_DATABASE3, which only this test replaces). The export's file is
        /// named as its save dialog names it (RibbonActionExportUmdb) but ends .sqlite: the dialog offers .xml
        /// (LogInModeImportExport.ExportXml), for which 022 opens no file ("not implemented"), and lists all files, so
        /// the user picks the name.
        /// </summary>
        [Test]
        public void ExportWritesTheUmdbIntoTheOfferedFileAndRecoverRestoresItFromThere()
        {
            ConnectTo(UmdbTestEnvironment.Database3);
            string map = UmdbTestEnvironment.Unique("map");
            Connection.GeoUserManagement.CreateMap(map, "recovered");
            Connection.Commit();
            string file = Path.Combine(TempDirectory, UserManagementImportExport.GenerateUmdbFileName("", false, LogInModeImportExport.ExportSqlite));

            Assert.AreEqual(file, new UserManagementProjectAdapter().ExportToFileThreaded(_umdb, file, _status.Add), string.Join("\n", _status));
            StringAssert.Contains(map, File.ReadAllText(file));

            Connection.GeoUserManagement.FindMaps(map, "*").Single().Delete();
            Connection.Commit();
            // as RibbonActionRecoverUmdb's lambda counts it
            Assert.AreEqual(true, new UserManagementProjectAdapter().ImportXml(_umdb, file, _status.Add), string.Join("\n", _status));
            Assert.AreEqual("recovered", Connection.GeoUserManagement.FindMaps(map, "*").Single().Description);
        }
    }
}

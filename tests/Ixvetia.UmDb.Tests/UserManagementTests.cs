/*
 * Exercises the user-management services against the PostgreSQL UMDBs: login, the information
 * tree, the lower-case migration, export and import, user synchronisation, go-live, renaming and
 * deleting layers, logout and cleanup. Each test either logs in through LoginTo or builds
 * UmdbServices itself, TearDown disposes those services, and many tests then read the stored
 * result back through UmdbTestEnvironment.With on a separate connection. Export, import and
 * staging callbacks append to the status list, which Failures joins with the recorded errors to
 * form the assertion message. Names built with Unique keep tests that share a database apart.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using bralemex.UserMgmt;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.Model;
using Ixvetia.XmlModel.Bralemex.Model;
using NUnit.Framework;
using Unity;

namespace Ixvetia.UmDb.Tests
{
    /// <summary>
    /// The UMDB jobs of the Standalone on PostgreSQL, through the services that 001's UserManagementProjectAdapter calls.
    /// </summary>
    [TestFixture]
    public class UserManagementTests
    {
        private UmdbServices services;
        /// <summary>
        /// Status lines from service callbacks. TearDown clears them so messages from one test do
        /// not carry into the next.
        /// </summary>
        private readonly List<string> status = new List<string>();

        [TearDown]
        public void TearDown()
        {
            services?.Dispose();
            services = null;
            status.Clear();
        }

        private UserManagementConnection LoginTo(string database)
        {
            var profile = UmdbTestEnvironment.Profile("test", database);
            services = new UmdbServices(profile);
            // Logs in on the connection directly, whereas ProjectSynchronisationTests goes through
            // the adapter's Login.
            Assert.That(services.Connection.Login(profile), Is.True, string.Join("\n", services.Notifications.Errors));
            return services.Connection;
        }

        // the status and error lists are copied first: export and import report on their own threads
        private string Failures() => string.Join("\n", services.Notifications.Errors.ToArray().Concat(status.ToArray()));

        [Test]
        public void LoginOpensTheUmdbOfTheProfile()
        {
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);

            Assert.That(umdb.IsRunning, Is.True);
            // The version string is compared exactly, so a database holding any other version
            // fails here.
            Assert.That(umdb.GetVersion(), Is.EqualTo("10.95"));
        }

        [Test]
        public void WrongPasswordIsRefused()
        {
            var profile = UmdbTestEnvironment.Profile("test", UmdbTestEnvironment.Database, "not-the-password");
            services = new UmdbServices(profile);

            // A fresh adapter is used only for its Login. The refusal has to leave the connection
            // not running and record at least one error.
            Assert.That(new ProjectAdapter.UserManagementProjectAdapter().Login(profile, services.Service.ConnectionService), Is.False);
            Assert.That(services.Connection.IsRunning, Is.False);
            Assert.That(services.Notifications.Errors, Is.Not.Empty);
        }

        [Test]
        public void InformationTreeShowsAProjectWithItsMapsAndBaseMaps()
        {
            string projectName = UmdbTestEnvironment.Unique("prj"), mapName = UmdbTestEnvironment.Unique("map");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            IGeoProject project = umdb.GeoUserManagement.CreateProject(projectName, "a project", "config.xml");
            project.AppendMap(umdb.GeoUserManagement.CreateMap(mapName, ""));
            project.InsertBaseMap("aerial", "aerial photos");
            umdb.Commit();

            var information = (UserManagementInformation)services.Container.Resolve<IUserManagementInformation>();
            // Single by name picks this test's project out of a shared database that holds others.
            // UpdateProject is called before Maps and BaseMaps are read.
            var tree = information.GetProjects().Single(p => p.Name == projectName);
            tree.UpdateProject();

            Assert.That(tree.Maps.Select(m => m.GeoMap.Name), Is.EqualTo(new[] { mapName }));
            // Only the prefix and the name and description part are checked, so whatever the
            // string holds between them may vary.
            Assert.That(tree.BaseMaps.Single().ToString(), Does.StartWith("GeoBaseMap: ").And.Contains(", Name: aerial, Description: aerial photos"));
        }

        [Test]
        public void LowerCaseMigrationLowersLegacyServiceNamesOnceAndMarksTheUmdb()
        {
            string firstMap = UmdbTestEnvironment.Unique("Roads"), laterMap = UmdbTestEnvironment.Unique("Rivers");
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database2, umdb =>
            {
                // Deleting every lower-case migration marker first lets the migration run again on
                // this database after earlier runs.
                foreach (GeoConfigurationItem marker in umdb.FindConfigurationiItems(VersionController.ControllerKey, VersionController.MigrationTableKeyLowerCase))
                    marker.Delete();
                umdb.Save();
            });
            // The first map goes in with mixed case, such as Roads_ followed by the suffix, before
            // the services log in.
            UmdbTestEnvironment.InsertLegacyMap(UmdbTestEnvironment.Database2, firstMap);
            UserManagementConnection connection = LoginTo(UmdbTestEnvironment.Database2);
            var migration = new UserManagementMigrationLowerCase();

            // The first call lowers firstMap. The second call runs after a new mixed-case row has
            // been added, and that row is expected to keep its case.
            migration.MakeServiceLayerAndTableNamesLowerCase(connection);
            UmdbTestEnvironment.InsertLegacyMap(UmdbTestEnvironment.Database2, laterMap);
            migration.MakeServiceLayerAndTableNamesLowerCase(connection);

            UmdbTestEnvironment.With(UmdbTestEnvironment.Database2, check =>
            {
                // Found under its lowered name, and the stored name equals the lowered form.
                Assert.That(check.FindMaps(firstMap.ToLower(), "*").Single().Name, Is.EqualTo(firstMap.ToLower()));
                // Still found under its mixed-case name, which shows the second run left it
                // untouched.
                Assert.That(check.FindMaps(laterMap, "*").Single().Name, Is.EqualTo(laterMap));
            });
        }

        [Test]
        public void ServiceNamesThatDifferOnlyInCaseAreWarnedAboutAndTheUmdbStaysUnmarked()
        {
            string name = UmdbTestEnvironment.Unique("Roads");
            // Two rows whose names differ only in case, for example Roads_ab12 and ROADS_AB12.
            UmdbTestEnvironment.InsertLegacyMap(UmdbTestEnvironment.Database2, name);
            UmdbTestEnvironment.InsertLegacyMap(UmdbTestEnvironment.Database2, name.ToUpper());
            UserManagementConnection connection = LoginTo(UmdbTestEnvironment.Database2);

            // The notification service is passed in explicitly, and here it is the recording one,
            // so its warnings can be asserted.
            new UserManagementMigrationLowerCase().ShowInitialWarningWhenMultipleServicesWithSameName(services.Notifications, connection);

            // Exactly one warning names the lower-cased name, and the next line checks that no
            // initial-warning marker was written.
            Assert.That(services.Notifications.Warnings, Has.One.Contains(name.ToLower()));
            Assert.That(connection.GeoUserManagement.FindConfigurationItems(VersionController.ControllerKey, VersionController.InitialTableLayerWarning), Is.Empty);
        }

        [Test]
        public void ExportToFileAndImportBackRestoresTheUmdb()
        {
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database2);
            string mapName = UmdbTestEnvironment.Unique("map");
            umdb.GeoUserManagement.CreateMap(mapName, "exported");
            umdb.Commit();

            // The export target lies in this instance's temp directory, which Dispose removes.
            string file = Path.Combine(services.Directory, "dump.sqlite");
            // ExportToFile is expected to return the path it wrote. If it does not, the message
            // lists the errors and the status lines.
            Assert.That(services.ImportExport.ExportToFile(file, status.Add), Is.EqualTo(file), Failures());

            // Deleting and committing the map shows that the later import, not the earlier state,
            // is what brings it back.
            umdb.GeoUserManagement.FindMaps(mapName, "*").Single().Delete();
            umdb.Commit();
            Assert.That(umdb.GeoUserManagement.FindMaps(mapName, "*"), Is.Empty);

            // ImportXml receives the .sqlite file produced by the export. The description is then
            // read back through a separate connection.
            Assert.That(services.ImportExport.ImportXml(file, status.Add), Is.True, Failures());
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database2, check =>
                Assert.That(check.FindMaps(mapName, "*").Single().Description, Is.EqualTo("exported")));
        }

        [Test]
        public void SynchroniseUsersCopiesLoginAndPasswordToTheTarget()
        {
            string login = UmdbTestEnvironment.Unique("user");
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, source =>
            {
                // The user, with an e-mail address, is created and saved directly in the source
                // database before the services log in.
                source.CreateUser("Synchronised User", login, "secret").Email = "user@example.org";
                source.Save();
            });
            LoginTo(UmdbTestEnvironment.Database);

            // The staging profile points at the first database and the production profile at the
            // second. All the flags are passed as true, and progress goes to status.
            bool done = services.Staging.SynchroniseUsers(UmdbTestEnvironment.Profile("staging", UmdbTestEnvironment.Database),
                UmdbTestEnvironment.Profile("production", UmdbTestEnvironment.Database2),
                true, true, true, true, true, true, true, true, status.Add, true);

            Assert.That(done, Is.True, Failures());
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database2, target =>
            {
                GeoUser user = target.FindUsers("*", login).Single();
                Assert.That(user.Email, Is.EqualTo("user@example.org"));
                // ValidatePassword shows that the password itself reached the target, not only the
                // login name.
                Assert.That(user.ValidatePassword("secret"), Is.True);
            });
        }

        [Test]
        public void GoLiveCopiesStagingToProductionWithReplacedHostsAndDataSources()
        {
            string service = UmdbTestEnvironment.Unique("service");
            string dataSource = UmdbTestEnvironment.Unique("sde");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            // The map name is a service URL on staging-host, which the host mapping below is meant
            // to rewrite.
            umdb.GeoUserManagement.CreateMap("ags|http://staging-host/arcgis/rest/services/" + service, "");
            umdb.GeoUserManagement.CreateDataSourceSDE(dataSource, "staging-db", "5151", "gis", "reader", "", "");
            umdb.Commit();
            var staging = UmdbTestEnvironment.Profile("staging", UmdbTestEnvironment.Database);
            var production = UmdbTestEnvironment.Profile("production", UmdbTestEnvironment.Database2);

            // Item2 of the returned pair holds the service URLs that both validation and the copy
            // use.
            List<string> serviceUrls = services.Staging.GetServices(staging, false).Item2;
            // One host mapping, from staging-host to prod-host. The data source mapping gives each
            // field a staging and a production value, and only the server differs.
            var hosts = new ObservableCollection<MapServiceParameter> { new MapServiceParameter { ServerStaging = "staging-host", ServerProduction = "prod-host" } };
            var dataSources = new ObservableCollection<DatasourceParameter> { new DatasourceParameter {
                NameStaging = dataSource, NameProduction = dataSource,
                ServerStaging = "staging-db", ServerProduction = "prod-db",
                InstanceStaging = "5151", InstanceProduction = "5151",
                DatabaseStaging = "gis", DatabaseProduction = "gis",
                UserStaging = "reader", UserProduction = "reader" } };
            // Validation runs before the copy, and a false result ends the test with the recorded
            // errors.
            Assert.That(services.Staging.ValidateMapServicesDataSources(staging, hosts, dataSources, serviceUrls), Is.True, Failures());

            Assert.That(services.Staging.SetMapServicesDataSources(staging, production, hosts, dataSources, serviceUrls, status.Add), Is.True, Failures());

            UmdbTestEnvironment.With(UmdbTestEnvironment.Database2, target =>
            {
                // Exactly one map now carries the production host, and the pattern with * around
                // staging-host finds nothing left.
                Assert.That(target.FindMaps("ags|http://prod-host/arcgis/rest/services/" + service, "*"), Has.Length.EqualTo(1));
                Assert.That(target.FindMaps("*staging-host*" + service, "*"), Is.Empty);
                // The SDE data source keeps its name, and its Server has become prod-db.
                Assert.That(((GeoDataSourceSDE)target.FindDataSources(dataSource).Single()).Server, Is.EqualTo("prod-db"));
            });
        }

        [Test]
        public void GoLiveIsRefusedWhenTwoStagingServicesWouldBecomeOneProductionService()
        {
            // No login takes place here. Validation works from the parameters alone and gets null
            // as the staging profile.
            services = new UmdbServices(UmdbTestEnvironment.Profile("staging", UmdbTestEnvironment.Database));
            // Both staging hosts map to prod-host, so staging-a/.../roads and staging-b/.../roads
            // would both become prod-host/.../roads.
            var hosts = new ObservableCollection<MapServiceParameter> {
                new MapServiceParameter { ServerStaging = "staging-a", ServerProduction = "prod-host" },
                new MapServiceParameter { ServerStaging = "staging-b", ServerProduction = "prod-host" } };
            var serviceUrls = new List<string> { "ags|http://staging-a/arcgis/rest/services/roads", "ags|http://staging-b/arcgis/rest/services/roads" };

            Assert.That(services.Staging.ValidateMapServicesDataSources(null, hosts, new ObservableCollection<DatasourceParameter>(), serviceUrls), Is.False);
            // Exactly one error is recorded for the clash.
            Assert.That(services.Notifications.Errors, Has.Count.EqualTo(1));
        }

        [Test]
        public void RenameLayerRenamesTheLayerInTheProjectsServiceIgnoringCase()
        {
            string projectId = UmdbTestEnvironment.Unique("prj"), service = "ags|http://host/arcgis/rest/services/" + UmdbTestEnvironment.Unique("roads");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            IGeoMap map = umdb.GeoUserManagement.CreateMap(service, "");
            map.InsertLayer("roads", "roads", "");
            umdb.GeoUserManagement.CreateProject(projectId, "", "").AppendMap(map);
            umdb.Commit();

            // The layer is named Roads while its stored index is roads. Afterwards the index is
            // streets in lower case, even though Streets was passed.
            services.Layers.RenameLayer(projectId, new List<ServiceData> { new ServiceData { ServiceNameUmdb = service } }, "Roads", "Streets", false);
            umdb.Commit();

            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
                Assert.That(check.FindMaps(service, "*").Single().Layers.Select(l => l.Index), Is.EqualTo(new[] { "streets" })));
        }

        [Test]
        public void DeleteLayerRemovesTheLayerFromTheProjectsServiceAndLogsIt()
        {
            string projectId = UmdbTestEnvironment.Unique("prj"), service = "ags|http://host/arcgis/rest/services/" + UmdbTestEnvironment.Unique("roads");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            IGeoMap map = umdb.GeoUserManagement.CreateMap(service, "");
            map.InsertLayer("roads", "roads", "");
            map.InsertLayer("rivers", "rivers", "");
            umdb.GeoUserManagement.CreateProject(projectId, "", "").AppendMap(map);
            umdb.Commit();

            // Deleting by Roads removes the roads layer and leaves rivers in place.
            services.Layers.DeleteLayer(projectId, new List<ServiceData> { new ServiceData { ServiceNameUmdb = service } }, "Roads");
            umdb.Commit();

            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
                Assert.That(check.FindMaps(service, "*").Single().Layers.Select(l => l.Index), Is.EqualTo(new[] { "rivers" })));
            // The log entry names the lower-case layer and the service it was removed from.
            Assert.That(umdb.ActionLog.OfType<ActionLog.DeleteLayerActionLog>().Single().ToString(), Does.StartWith("Delete Layer | roads (").And.Contains("| From " + service + " ("));
        }

        [Test]
        public void LogoutAsksAndSavesUnsavedChanges()
        {
            string mapName = UmdbTestEnvironment.Unique("map");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            // The map is created but not committed, so only the logout can write it.
            umdb.GeoUserManagement.CreateMap(mapName, "");

            // The mocked dialog answers true, so Logout saves. Afterwards GeoUserManagement is
            // null and the map is in the database.
            Assert.That(umdb.Logout(), Is.True);

            Assert.That(umdb.GeoUserManagement, Is.Null);
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check => Assert.That(check.FindMaps(mapName, "*"), Has.Length.EqualTo(1)));
        }

        [Test]
        public void CleanupDeletesTheOrphanedLayersOnly()
        {
            string mapName = UmdbTestEnvironment.Unique("map");
            UserManagementConnection umdb = LoginTo(UmdbTestEnvironment.Database);
            IGeoMap map = umdb.GeoUserManagement.CreateMap(mapName, "");
            map.InsertLayer("orphaned", "orphaned", "");
            map.InsertLayer("kept", "kept", "");
            umdb.Commit();

            // GetAllLayers spans every map in the database, so the filter narrows it to this
            // test's map. The ?. skips layers that have no map.
            List<IGeoLayer> orphaned = services.Staging.GetAllLayers().Where(l => l.Map?.Name == mapName && l.Index == "orphaned").ToList();
            // Only the orphaned layer is handed over. The map, named and table collections are
            // empty, and both callbacks write to status.
            services.Staging.CleanupMapService(new ObservableCollection<IGeoMap>(), new ObservableCollection<IGeoLayer>(orphaned),
                new ObservableCollection<IGeoNamed>(), new ObservableCollection<IGeoTable>(), status.Add, status.Add);
            umdb.Commit();

            // Exactly one layer was selected for cleanup.
            Assert.That(orphaned, Has.Count.EqualTo(1));
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
                Assert.That(check.FindMaps(mapName, "*").Single().Layers.Select(l => l.Index), Is.EqualTo(new[] { "kept" })));
        }
    }
}

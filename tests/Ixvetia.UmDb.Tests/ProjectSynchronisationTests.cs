/*
 * Creates a project with a map, a map view and a base map in the shared UMDB, commits it, then
 * deletes the project through the adapter and checks the result over a second, direct connection.
 * LoginTo has to run first in a test, because it builds the UmdbServices that the assertions read
 * notifications from and that TearDown disposes. The project row is gone afterwards, the map
 * remains, and the connection's action log holds one project deletion that names the id.
 */
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.UmDb.ProjectAdapter;
using NUnit.Framework;

namespace Ixvetia.UmDb.Tests
{
    /// <summary>
    /// Deleting a project from the UMDB through UserManagementProjectAdapter as 001 calls it
    /// (ShellManagerService.DeleteProject). Its save: Ixvetia.Standalone.Tests, RibbonUmdbJobsTest.
    /// </summary>
    [TestFixture]
    public class ProjectSynchronisationTests
    {
        /// <summary>
        /// Created by LoginTo and disposed and cleared by TearDown, so each test gets a fresh
        /// container and temp directory.
        /// </summary>
        private UmdbServices services;
        private readonly UserManagementProjectAdapter adapter = new UserManagementProjectAdapter();

        [TearDown]
        public void TearDown()
        {
            services?.Dispose();
            services = null;
        }

        private UserManagementService LoginTo(ConfigurationProfile profile)
        {
            services = new UmdbServices(profile);
            UserManagementService umdb = services.Service;
            // A refused login fails the test, and the message is the recorded error notifications
            // joined by newlines, so it shows why.
            Assert.That(adapter.Login(profile, umdb.ConnectionService), Is.True, string.Join("\n", services.Notifications.Errors));
            return umdb;
        }

        [Test]
        public void DeleteProjectRemovesTheProjectWithItsMapViewsAndKeepsItsServices()
        {
            string projectId = UmdbTestEnvironment.Unique("prj"), mapName = UmdbTestEnvironment.Unique("map");
            UserManagementService umdb = LoginTo(UmdbTestEnvironment.Profile("test", UmdbTestEnvironment.Database));
            var project = umdb.ConnectionService.GeoUserManagement.CreateProject(projectId, "", "");
            project.AppendMap(umdb.ConnectionService.GeoUserManagement.CreateMap(mapName, ""));
            project.InsertMapView("roads", "roads");
            project.InsertBaseMap("aerial", "aerial photos");
            umdb.ConnectionService.Commit();

            adapter.DeleteProject(umdb, projectId);

            Assert.That(services.Notifications.Warnings, Is.Empty);
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check =>
            {
                Assert.That(check.FindProjects(projectId, null), Is.Empty);
                // Exactly one map of this unique name has to remain after its project has been
                // deleted.
                Assert.That(check.FindMaps(mapName, "*"), Has.Length.EqualTo(1));
            });
            // Single() also fails if the log holds no project deletion or several of them.
            Assert.That(umdb.ConnectionService.ActionLog.OfType<ActionLog.DeleteProjectActionLog>().Single().ToString(), Does.Contain(projectId));
        }
    }
}

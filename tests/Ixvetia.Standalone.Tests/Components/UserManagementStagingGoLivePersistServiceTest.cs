/*
 * Persists one map-service server pair for staging profile Test and production profile Live, then
 * loads it into fresh rows. For the same pair, only the row with the matching staging server gets
 * its production server back. Loading for Test with Live2 fills nothing, so stored servers are
 * kept per profile pair. Data source lists stay empty throughout.
 */
using System.Collections.ObjectModel;
using System.IO;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.UserManagementStaging;
using Ixvetia.UmDb.Model;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the go-live remembers the production server of each staging map service, per pair of staging and
    /// production profiles.
    /// </summary>
    [TestFixture]
    public class UserManagementStagingGoLivePersistServiceTest : AppDirectoryFixture
    {
        [Test]
        public void ProductionServersComeBackForTheSameProfilePairOnly()
        {
            var service = new UserManagementStagingGoLivePersistService();
            var staging = new ConfigurationProfile { Name = "Test" };
            var production = new ConfigurationProfile { Name = "Live" };
            service.Persist(staging, production,
                new ObservableCollection<MapServiceParameter> { new MapServiceParameter { ServerStaging = "stage-host", ServerProduction = "live-host" } },
                new ObservableCollection<DatasourceParameter>());

            // These rows carry only staging servers: stage-host matches the stored entry and
            // other-host does not.
            var rows = new ObservableCollection<MapServiceParameter> { new MapServiceParameter { ServerStaging = "stage-host" }, new MapServiceParameter { ServerStaging = "other-host" } };
            service.LoadPersist(staging, production, rows, new ObservableCollection<DatasourceParameter>());
            var otherPair = new ObservableCollection<MapServiceParameter> { new MapServiceParameter { ServerStaging = "stage-host" } };
            // Same staging profile but a different production name, so the entry stored for Test
            // and Live must not apply.
            service.LoadPersist(staging, new ConfigurationProfile { Name = "Live2" }, otherPair, new ObservableCollection<DatasourceParameter>());

            Assert.That(rows[0].ServerProduction, Is.EqualTo("live-host"));
            // Null or empty both pass, so this checks only that no production server was filled
            // in.
            Assert.That(rows[1].ServerProduction, Is.Null.Or.Empty);
            Assert.That(otherPair[0].ServerProduction, Is.Null.Or.Empty);
        }
    }
}

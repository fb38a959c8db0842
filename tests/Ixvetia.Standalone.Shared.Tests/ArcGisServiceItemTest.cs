/*
 * Builds the service tree from one server's service list for the map service kind. It checks
 * folders, names, running states and the selection callback.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// The ArcGIS service picker lists a server's services of the kind asked for, in folders by service name.
    /// </summary>
    [TestFixture]
    public class ArcGisServiceItemTest
    {
        [Test]
        public void MapServicesAreListedInTheirFoldersOtherKindsAndTheSynOutputServiceAreNot()
        {
            // The list mixes a FeatureServer under the same name as a MapServer, the excluded
            // SynOutputService, and statuses in upper and lower case.
            var services = new ArcGisRestServices
            {
                Services = new List<ArcGisRestService>
                {
                    new ArcGisRestService { Name = "Water/Pipes", Type = "MapServer", Status = "RUNNING" },
                    new ArcGisRestService { Name = "Water/Wells", Type = "MapServer", Status = "stopped" },
                    new ArcGisRestService { Name = "Water/Pipes", Type = "FeatureServer", Status = "running" },
                    new ArcGisRestService { Name = "SynOutputService", Type = "MapServer", Status = "running" },
                    new ArcGisRestService { Name = "Roads", Type = "MapServer", Status = "running" },
                }
            };
            ServiceItem selected = null;

            var tree = new ServiceItem(services, ArcGisMapServiceType.ARCGIS_MAP_SERVICE, item => selected = item);
            // Names with a slash are split: the part before it becomes a folder node and the part
            // after it the child name.
            var water = tree.ChildServices[0];
            // Selecting a child hands that same item to the callback given to the constructor.
            water.ChildServices[1].SelectItem();

            Assert.That(tree.ChildServices.Select(i => i.Name), Is.EqualTo(new[] { "Water", "Roads" }));
            Assert.That(water.ChildServices.Select(i => i.Name), Is.EqualTo(new[] { "Pipes", "Wells" }));
            // RUNNING counts as running just as running does, while stopped is not running.
            Assert.That(water.ChildServices.Select(i => i.IsRunning), Is.EqualTo(new[] { true, false }));
            Assert.That(selected, Is.SameAs(water.ChildServices[1]));
        }
    }
}

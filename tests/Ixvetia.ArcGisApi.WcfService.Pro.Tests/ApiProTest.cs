/*
 * Checks that the Pro Api, once WcfServerPro has registered it and it has been started, re-reads
 * the open project on a timer, so a layer added to the Pro map shows up in LastSynchronisedMaps.
 * SetUp points the static Configuration at a fresh temporary app directory and shortens the
 * refresh period. TearDown puts the period back and deletes the directory, so later tests see the
 * usual settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using Moq;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    /// <summary>The Pro Api as the connector's server registers it (WcfServerPro), without opening the WCF host.</summary>
    [TestFixture]
    public class ApiProTest
    {
        /// <summary>
        /// Read when the fixture is built, so TearDown can restore the static refresh period that
        /// SetUp overrides.
        /// </summary>
        private readonly TimeSpan _RefreshMs = Configuration.RefreshArcMapConnectorProMs;

        [SetUp]
        public void SetUp()
        {
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ProApiTests-" + Path.GetRandomFileName());
            // At 100 ms, several refresh rounds fit into the wait loop below.
            Configuration.RefreshArcMapConnectorProMs = TimeSpan.FromMilliseconds(100);
        }

        [TearDown]
        public void TearDown()
        {
            Configuration.RefreshArcMapConnectorProMs = _RefreshMs;
            if (Directory.Exists(Configuration.WOAuthorAppDirectory))
                Directory.Delete(Configuration.WOAuthorAppDirectory, true);
        }

        /// <summary>Started, the Api re-reads the project periodically: a layer added without a Pro event reaches its model.</summary>
        [Test]
        public void Start_SynchronisesTheMapsPeriodically()
        {
            var map = new Map("City");
            Project.Open("City.aprx", map);
            var server = new WcfServerPro();
            server.RegisterModel(new Mock<IMessageHandler>().Object);
            var api = server.ApiInstance;

            api.Start();
            map.AddLayer(new RasterLayer("Orthophoto"));
            // Waits at most 100 × 50 ms = 5 s for the single synchronised map to have any layer.
            // The null-conditional together with "!= true" keeps the loop going while no
            // synchronisation has happened yet.
            for (var i = 0; i < 100 && api.LastSynchronisedMaps?.Single().Layers.Any() != true; i++)
                Thread.Sleep(50);
            api.Stop();

            Assert.That(api.LastSynchronisedMaps.Single().Layers.Select(l => l.DisplayName), Is.EqualTo(new[] { "Orthophoto" }));
        }
    }
}

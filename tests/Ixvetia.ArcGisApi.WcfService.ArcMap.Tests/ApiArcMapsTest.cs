/*
 * Drives the ArcMap Api that WcfServerMap exposes after RegisterModel. Each test points the
 * configuration at a fresh temporary app directory and a short refresh period, starts the Api on a
 * built document, and changes the layer tree directly. It then polls until the Api's last
 * synchronised maps show the change.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.ArcMapUI;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using static Ixvetia.ArcGisApi.WcfService.ArcMap.Tests.ArcMapDocuments;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>The ArcMap Api as the connector's server registers it (WcfServerMap), without opening the WCF host.</summary>
    [TestFixture]
    public class ApiArcMapsTest
    {
        /// <summary>
        /// Captured when the fixture is constructed, so that TearDown can put the shared static
        /// refresh period back for other fixtures.
        /// </summary>
        private readonly TimeSpan _RefreshMs = Configuration.RefreshArcMapConnectorMapMs;

        [SetUp]
        public void SetUp()
        {
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ArcMapApiTests-" + Path.GetRandomFileName());
            // A 100 ms period lets the periodic re-read run many times within the polling loop
            // below.
            Configuration.RefreshArcMapConnectorMapMs = TimeSpan.FromMilliseconds(100);
        }

        [TearDown]
        public void TearDown()
        {
            Configuration.RefreshArcMapConnectorMapMs = _RefreshMs;
            if (Directory.Exists(Configuration.WOAuthorAppDirectory))
                Directory.Delete(Configuration.WOAuthorAppDirectory, true);
        }

        /// <summary>Started, the Api re-reads the document periodically: a change without a table-of-contents event (a
        /// layer added inside a group) reaches its map model.</summary>
        [Test]
        public void Start_SynchronisesTheMapsPeriodically()
        {
            var document = New("Timer.mxd");
            var server = new WcfServerMap();
            server.RegisterModel(new Mock<IMessageHandler>().Object);
            var api = server.ApiInstance;
            api.Application = new MxApplicationClass(document);

            api.Start();
            Streets.Add(new ESRI.ArcGIS.Carto.FeatureLayerClass { Name = "Lanes" });
            // Polls at most 100 times with 50 ms pauses, about five seconds, and stops once the
            // single synchronised map lists Lanes; the null-conditional keeps the loop going while
            // nothing has been synchronised yet.
            for (var i = 0; i < 100 && api.LastSynchronisedMaps?.Single().Layers.Any(l => l.DisplayName == "Lanes") != true; i++)
                Thread.Sleep(50);
            api.Stop();

            Assert.That(api.LastSynchronisedMaps.Single().Layers.Select(l => l.DisplayName), Does.Contain("Lanes"));
        }
    }
}

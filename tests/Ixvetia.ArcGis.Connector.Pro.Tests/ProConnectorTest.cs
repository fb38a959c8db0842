using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfService.Pro;
using Ixvetia.Shared;
using NUnit.Framework;
using Module = ArcGIS.Desktop.Framework.Contracts.Module;

namespace Ixvetia.ArcGis.Connector.Pro.Tests
{
    /// <summary>
    /// The connector add-in loaded by the Pro stand-in as Pro does (module id ProConnector), without the WCF host
    /// (it cannot open under Mono): the project-open start of the Api, a Pro event reaching it, the buttons.
    /// </summary>
    [TestFixture]
    public class ProConnectorTest
    {
        private ApiPro _Api;

        /// <summary>The add-in's classes are internal: created by name, as the host does from Config.daml.</summary>
        private static object Create(string className) =>
            Activator.CreateInstance(typeof(MessageHandler).Assembly.GetType("Ixvetia.ArcGis.Connector.Pro." + className, true), true);

        [OneTimeSetUp]
        public void LoadModule()
        {
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ProConnectorTests-" + Path.GetRandomFileName());
            // the connector's discovery beacon stays on this machine
            Configuration.WcfDiscoveryEndpoint = new IPEndPoint(IPAddress.Loopback, 18786);
            FrameworkApplication.AddModule("ProConnector", () => (Module)Create("ProConnector"));
            var module = FrameworkApplication.FindModule("ProConnector");
            _Api = (ApiPro)module.GetType().GetProperty("ApiInstance").GetValue(module);
        }

        [OneTimeTearDown]
        public void Unload()
        {
            FrameworkApplication.Close();
            Directory.Delete(Configuration.WOAuthorAppDirectory, true);
        }

        /// <summary>Opens a project with the map and waits until the connector's Api has read it.</summary>
        private Map OpenProject(string name)
        {
            var map = new Map(name);
            map.AddLayer(new RasterLayer("Orthophoto"));
            MapView.Active = new MapView(map);
            Project.Open(Path.Combine(Configuration.WOAuthorAppDirectory, name + ".aprx"), map);
            for (var i = 0; i < 200 && _Api.LastSynchronisedMaps?.Any(m => m.Uri == map.URI) != true; i++)
                Thread.Sleep(50);
            return map;
        }

        [Test]
        public void ProjectOpened_StartsTheApiOnTheProjectsMaps()
        {
            var map = OpenProject("City");

            var model = _Api.LastSynchronisedMaps.Single(m => m.Uri == map.URI);
            Assert.That(model.Layers.Select(l => l.DisplayName), Is.EqualTo(new[] { "Orthophoto" }));
            Assert.That(_Api.SelectedMapId, Is.EqualTo(model.Id));
        }

        [Test]
        public void LayerAddedInPro_ReachesTheApisMapModel()
        {
            var map = OpenProject("Hamlet");

            map.AddLayer(new RasterLayer("Rivers"));
            LayersAddedEvent.Publish(new LayerEventsArgs());
            for (var i = 0; i < 200 && _Api.LastSynchronisedMaps.Single(m => m.Uri == map.URI).Layers.Count < 2; i++)
                Thread.Sleep(50);

            Assert.That(_Api.LastSynchronisedMaps.Single(m => m.Uri == map.URI).Layers.Select(l => l.DisplayName), Is.EqualTo(new[] { "Orthophoto", "Rivers" }));
        }

        [Test]
        public void ButtonRepModel_Click_AddsTheRepModelActionOfTheSelectedMap()
        {
            OpenProject("Town");
            var button = (Button)Create("ButtonRepModel");

            button.Execute();

            var action = _Api.Events.Values.OfType<ConnectorActionRepModelEvent>().Single();
            Assert.That(action.SelectedMapId, Is.EqualTo(_Api.SelectedMapId));
        }

        /// <summary>Synchronize TOC is offered only while the selected map is connected and automatic synchronization is
        /// off; the connector's timer (every RefreshWCFClientConnectedMapMs) sets it.</summary>
        [Test]
        public void ButtonSynchronizeTOC_EnabledOnlyWhileConnectedAndAutomaticSynchronizationOff()
        {
            OpenProject("Village");
            var button = (Button)Create("ButtonSynchronizeTOC");
            var module = FrameworkApplication.FindModule("ProConnector");
            var setAutomaticSynchronization = module.GetType().GetMethod("SetAutomaticSynchronization", BindingFlags.Instance | BindingFlags.NonPublic);
            Action waitForTimer = () => Thread.Sleep(Configuration.RefreshWCFClientConnectedMapMs + Configuration.RefreshWCFClientConnectedMapMs);

            _Api.PingWebOfficeAuthorToMapConnected(_Api.SelectedMapId.Value);
            setAutomaticSynchronization.Invoke(module, new object[] { false });
            waitForTimer();
            Assert.IsTrue(button.Enabled);

            setAutomaticSynchronization.Invoke(module, new object[] { true });
            waitForTimer();
            Assert.IsFalse(button.Enabled);
        }
    }
}

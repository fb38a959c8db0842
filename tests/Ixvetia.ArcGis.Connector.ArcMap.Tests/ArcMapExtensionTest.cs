using System;
using System.IO;
using System.Linq;
using System.Threading;
using NUnit.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfService.ArcMap;
using Ixvetia.Shared;

namespace Ixvetia.ArcGis.Connector.ArcMap.Tests
{
    /// <summary>
    /// The extension started by the ArcMap stand-in as ArcMap does (Startup with its application, then the document
    /// opens), without the WCF server: its commands and the document and table-of-contents events it listens to.
    /// </summary>
    [TestFixture]
    public class ArcMapExtensionTest
    {
        private MxDocumentClass _Document;
        private MxApplicationClass _Application;
        private ApiArcMaps _Api;

        [OneTimeSetUp]
        public void StartExtension()
        {
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ArcMapConnectorTests-" + Path.GetRandomFileName());
            // no question box about the layer IDs: they are renumbered on every table-of-contents read
            Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds = true;
            Configuration.TimeOutWCFClientConnectedMapMs = 60000;
            // ArcMap raises its events on its UI thread, which has a synchronization context
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            var map = new MapClass { Name = "Layers" };
            map.AddLayer(new FeatureLayerClass { Name = "Roads" });
            _Document = new MxDocumentClass("Connector.mxd", map);
            _Application = new MxApplicationClass(_Document);

            var extension = new ArcMapExtension();
            object application = _Application;
            extension.Startup(ref application);
            _Api = extension.ArcGisWcfServer.ApiInstance;
            _Document.RaiseOpenDocument();
        }

        [OneTimeTearDown]
        public void StopExtension()
        {
            ArcMapExtension.Instance.Shutdown();
            Directory.Delete(Configuration.WOAuthorAppDirectory, true);
        }

        [Test]
        public void CommandRepModel_Click_AddsTheRepModelActionOfTheSelectedMap()
        {
            var command = new CommandRepModel();
            command.OnCreate(_Application);

            command.OnClick();

            var action = _Api.Events.Values.OfType<ConnectorActionRepModelEvent>().Single();
            Assert.AreEqual(EventType.ConnectorActionRepModels, action.Type);
            Assert.AreEqual(_Api.SelectedMapId, action.SelectedMapId);
        }

        /// <summary>Each click flips "Sort layer IDs always automatically" and saves it; the second click restores it.</summary>
        [Test]
        public void CommandAlwaysSortLayerIds_Click_TogglesAndSavesTheSetting()
        {
            var command = new CommandAlwaysSortLayerIds();
            command.OnCreate(_Application);

            command.OnClick();
            Assert.IsFalse(command.Checked);
            StringAssert.Contains("\"IsArcMapAutomaticallySortLayerIds\": false", File.ReadAllText(Configuration.ApplicationUserConfigurationFile));

            command.OnClick();
            Assert.IsTrue(Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds);
        }

        [Test]
        public void LayerAddedInArcMap_ReachesTheApisMapModel()
        {
            ((MapClass)_Document.FocusMap).AddLayer(new FeatureLayerClass { Name = "Buildings" });

            Assert.That(_Api.LastSynchronisedMaps.Single().Layers.Select(l => l.DisplayName), Does.Contain("Buildings"));
        }

        [Test]
        public void CommandToc_IsEnabledOnlyWhileTheSelectedMapIsConnected()
        {
            var command = new CommandToc();
            command.OnCreate(_Application);

            command.UpdateState();
            Assert.IsFalse(command.Enabled);

            _Api.PingWebOfficeAuthorToMapConnected(_Api.SelectedMapId.Value);
            command.UpdateState();
            Assert.IsTrue(command.Enabled);
        }
    }
}

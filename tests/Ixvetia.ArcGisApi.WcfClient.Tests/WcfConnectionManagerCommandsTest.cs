using System;
using System.Collections.Generic;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfClient.Tests
{
    [TestFixture]
    public class WcfConnectionManagerCommandsTest
    {
        /// <summary>
        /// A map of a user-defined map service read for a project of XSD version 107 or later has its group layers
        /// dropped and its layers marked as feature service layers; for an older project the layers stay.
        /// </summary>
        [Test]
        public void UserDefinedMapOfA107ProjectLosesItsGroupLayers()
        {
            Map NewMap() => new Map { Layers = new List<BaseLayer> { new BaseLayer { IsGroupLayer = true }, new BaseLayer() } };
            var profile107 = Mock.Of<IConfigurationProfileServiceSettings>(p => p.XsdVersionNumber == "107.1.0");
            var profile106 = Mock.Of<IConfigurationProfileServiceSettings>(p => p.XsdVersionNumber == "106.9.0");
            const string url = "http://127.0.0.1/arcgis/rest/services/UserDefinedMap/MapServer";

            Map m107 = NewMap(), m106 = NewMap();
            WcfConnectionManagerCommands.PostProcessMap(profile107, m107, url);
            WcfConnectionManagerCommands.PostProcessMap(profile106, m106, url);

            Assert.AreEqual(1, m107.Layers.Count);
            Assert.IsTrue(m107.Layers[0].IsFeatureServiceLayer);
            Assert.AreEqual(2, m106.Layers.Count);
            Assert.IsFalse(m106.Layers[0].IsFeatureServiceLayer);
        }

        /// <summary>
        /// The commands for the program's own HTTP connector fail when no running connection of that connector is found.
        /// </summary>
        [Test]
        public void HttpConnectorCommandFailsWithoutARunningHttpConnector()
        {
            var commands = new WcfConnectionManager().WcfConnectionManagerCommands;

            Assert.Throws<Exception>(() => commands.GetTemplates(new ConfigurationProfile(), Guid.NewGuid(), "http://127.0.0.1/arcgis", null, null, false));
        }
    }
}

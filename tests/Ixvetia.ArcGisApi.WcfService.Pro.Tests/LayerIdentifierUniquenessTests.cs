/*
 * Exercises LayerIdentifierUniquenessEnforcer on a Pro map "City" that holds two raster layers
 * both named "Roads". When names can be set, MakeLayersUnique renames all but one and shows one
 * status message. When names cannot change, the enforcer remembers the layer it already reported
 * and reports it again only after LayersAreUnique.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Moq;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    [TestFixture]
    public class LayerIdentifierUniquenessTests
    {
        private readonly Model.Map _ModelMap = new Model.Map { Name = "City" };
        private readonly List<string> _Roads = new List<string> { "Roads" };
        private Mock<IMessageHandler> _MessageHandler;
        private Map _Map;

        [SetUp]
        public void SetUp()
        {
            _Map = new Map("City");
            // Two layers with one name form the duplicate the enforcer has to resolve.
            _Map.AddLayer(new RasterLayer("Roads"));
            _Map.AddLayer(new RasterLayer("Roads"));
            Project.Open("City.aprx", _Map);
            _MessageHandler = new Mock<IMessageHandler>();
        }

        private string[] Names() => _Map.GetLayersAsFlattenedList().Select(l => l.Name).ToArray();

        [Test]
        public void MakeLayersUnique_TwoLayersOfOneName_RenamesAllButOne()
        {
            new LayerIdentifierUniquenessEnforcer().MakeLayersUnique(_MessageHandler.Object, _ModelMap, new List<Map>(), new List<string> { "Roads", "Roads" }, _Roads);

            // EquivalentTo ignores order, so it is not fixed which of the two layers keeps the
            // plain name.
            Assert.That(Names(), Is.EquivalentTo(new[] { "Roads", "Roads (1)" }));
            _MessageHandler.Verify(h => h.ShowMessage(It.IsAny<string>(), MessageType.Status, true), Times.Once);
        }

        [Test]
        public void MakeLayersUnique_NameCannotChange_ReportsTheLayerOnceUntilTheMapIsUnique()
        {
            // With CanSetName false on every layer, no rename succeeds, so the names stay "Roads",
            // "Roads" through all three calls.
            foreach (var layer in _Map.GetLayersAsFlattenedList()) layer.CanSetName = false;
            var enforcer = new LayerIdentifierUniquenessEnforcer();

            enforcer.MakeLayersUnique(_MessageHandler.Object, _ModelMap, new List<Map>(), new List<string> { "Roads", "Roads" }, _Roads);
            // This repeated call finds the refusal already remembered, so it shows only its
            // summary.
            enforcer.MakeLayersUnique(_MessageHandler.Object, _ModelMap, new List<Map>(), new List<string> { "Roads", "Roads" }, _Roads);
            // Clears what the enforcer remembers, so the next MakeLayersUnique reports the
            // unchangeable layer again.
            enforcer.LayersAreUnique(_ModelMap);
            enforcer.MakeLayersUnique(_MessageHandler.Object, _ModelMap, new List<Map>(), new List<string> { "Roads", "Roads" }, _Roads);

            Assert.That(Names(), Is.EqualTo(new[] { "Roads", "Roads" }));
            // per call one summary; the refusal only in the first call and again after LayersAreUnique
            _MessageHandler.Verify(h => h.ShowMessage(It.IsAny<string>(), MessageType.Status, true), Times.Exactly(5));
        }
    }
}

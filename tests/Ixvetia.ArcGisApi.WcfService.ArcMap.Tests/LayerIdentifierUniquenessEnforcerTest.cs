/*
 * Checks LayerIdentifierUniquenessEnforcer.MakeLayersUnique on a real MapClass. The map holds
 * three feature layers named "Roads" and one already named "Roads (2)", and it is wrapped in an
 * MxDocumentClass that is passed as both document arguments.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>Layers of one identifier renamed "Name (n)" so each identifier is unique (LayerIdentifierUniquenessEnforcer).</summary>
    [TestFixture]
    public class LayerIdentifierUniquenessEnforcerTest
    {
        [Test]
        public void MakeLayersUnique_ThreeLayersOfOneName_TheBottomOneKeepsItAndTheOthersAreNumberedPastTakenNames()
        {
            var map = new MapClass { Name = "Layers" };
            var layers = new[] { "Roads", "Roads", "Roads", "Roads (2)" }.Select(name => new FeatureLayerClass { Name = name }).ToList();
            layers.ForEach(map.AddLayer);
            var document = new MxDocumentClass("Unique.mxd", map);
            var messageHandler = new Mock<IMessageHandler>();

            new LayerIdentifierUniquenessEnforcer().MakeLayersUnique(messageHandler.Object, document, document, new Map { Name = "Unique" },
                new List<string> { "Roads", "Roads", "Roads", "Roads (2)" }, new List<string> { "Roads" });

            // The third "Roads" keeps its name. Moving upward, the second layer gets (1) and the
            // first gets (3), because (2) is already taken by the fourth layer. A single warning
            // covers all the renaming.
            Assert.AreEqual(new[] { "Roads (3)", "Roads (1)", "Roads", "Roads (2)" }, layers.Select(l => l.Name));
            messageHandler.Verify(h => h.ShowMessage(It.IsAny<string>(), MessageType.Warning, true), Times.Once);
        }
    }
}

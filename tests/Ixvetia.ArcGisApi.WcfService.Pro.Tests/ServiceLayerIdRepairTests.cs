/*
 * Tests ServiceLayerIdsEnforcer and ServiceLayerIdService on a map whose layer and table ids are
 * duplicated and out of order. When the user answers yes, CheckMapNameNeedsSortServiceIds
 * renumbers layers first and then tables, starting at 0. When the user declines, the ids stay as
 * they are and the question is not asked again until ServiceIdsAreOk. A map that is already
 * numbered, or an empty map list, asks nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Moq;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    [TestFixture]
    public class ServiceLayerIdRepairTests
    {
        private Map _Map;
        private StandaloneTable _Table;
        private Model.Map _ModelMap;
        private Mock<IMessageHandler> _MessageHandler;

        /// <summary>Layers Transport(5), Roads(3), Rivers(5) and table Owners(9): not numbered 0, 1, 2, 3.</summary>
        [SetUp]
        public void SetUp()
        {
            _Map = new Map("City");
            var transport = _Map.AddLayer(new GroupLayer("Transport"));
            StandInMaps.SetServiceLayerId(transport, 5);
            StandInMaps.SetServiceLayerId(transport.AddLayer(StandInMaps.NewRoadsLayer()), 3);
            StandInMaps.SetServiceLayerId(_Map.AddLayer(new RasterLayer("Rivers")), 5);
            _Table = _Map.AddStandaloneTable(new StandaloneTable("Owners", new Table("Owners", new TableDefinition(new Field[0]))));
            var tableDefinition = _Table.GetDefinition();
            tableDefinition.ServiceTableID = 9;
            _Table.SetDefinition(tableDefinition);
            // The model map carries the Pro map's URI and name, so it refers to the same map the
            // enforcer checks.
            _ModelMap = new Model.Map { Id = Guid.NewGuid(), Name = "City", Uri = _Map.URI };
            _MessageHandler = new Mock<IMessageHandler>();
        }

        /// <summary>
        /// Reads the layer ids in flattened order (Transport, Roads, Rivers), then the table id,
        /// which gives [5, 3, 5, 9] after SetUp.
        /// </summary>
        private int[] Ids() => _Map.GetLayersAsFlattenedList().Select(l => l.GetDefinition().ServiceLayerID).Concat(new[] { _Table.GetDefinition().ServiceTableID }).ToArray();

        [Test]
        public void CheckMapNameNeedsSortServiceIds_UserAgrees_NumbersLayersThenTablesFromZero()
        {
            _MessageHandler.Setup(h => h.ShowYesNoQuestion(It.IsAny<string>())).Returns(true);

            var handled = new ServiceLayerIdsEnforcer().CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, new List<Map> { _Map }, _ModelMap);

            Assert.That(handled, Is.True);
            // Transport 0, Roads 1, Rivers 2, and the table Owners continues the count with 3.
            Assert.That(Ids(), Is.EqualTo(new[] { 0, 1, 2, 3 }));
            // With the counter starting at -1, the check accepts the new numbering.
            Assert.That(new ServiceLayerIdService().CheckServiceLayerIdsTableIdsRecursive(_Map, -1), Is.True);
        }

        [Test]
        public void CheckMapNameNeedsSortServiceIds_UserRefuses_KeepsIdsAndAsksOnlyOnceUntilCleared()
        {
            var enforcer = new ServiceLayerIdsEnforcer();
            var maps = new List<Map> { _Map };

            // ShowYesNoQuestion has no setup, so the loose Moq mock answers false, which counts as
            // a refusal. The second call below is then suppressed by the remembered refusal.
            enforcer.CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, maps, _ModelMap);
            enforcer.CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, maps, _ModelMap);
            _MessageHandler.Verify(h => h.ShowYesNoQuestion(It.IsAny<string>()), Times.Once);
            Assert.That(Ids(), Is.EqualTo(new[] { 5, 3, 5, 9 }));

            // Clears the remembered refusal, so the next check asks again.
            enforcer.ServiceIdsAreOk();
            enforcer.CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, maps, _ModelMap);
            _MessageHandler.Verify(h => h.ShowYesNoQuestion(It.IsAny<string>()), Times.Exactly(2));
        }

        [Test]
        public void CheckMapNameNeedsSortServiceIds_SortedOrUnknownMap_AsksNothing()
        {
            var layerId = -1;
            // Numbers the map in place. Through the ref the counter ends at the last id given: 3,
            // for three layers and one table numbered from 0.
            new ServiceLayerIdService().SetServiceLayerIdsTableIdsRecursive(_Map, ref layerId);
            var enforcer = new ServiceLayerIdsEnforcer();

            Assert.That(layerId, Is.EqualTo(3));
            Assert.That(enforcer.CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, new List<Map> { _Map }, _ModelMap), Is.True);
            // With an empty map list no Pro map matches the model map, and the result is false.
            Assert.That(enforcer.CheckMapNameNeedsSortServiceIds(_MessageHandler.Object, new List<Map>(), _ModelMap), Is.False);
            _MessageHandler.Verify(h => h.ShowYesNoQuestion(It.IsAny<string>()), Times.Never);
        }
    }
}

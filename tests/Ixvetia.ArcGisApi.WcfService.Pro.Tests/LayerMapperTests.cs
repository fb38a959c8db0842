/*
 * Checks the mapping from Pro map objects to the model. LayerMapper.GetLayer turns a feature layer
 * into a Model.FeatureLayer with path, visibility, service id, data source, selection symbology
 * and fields; an unsupported data connection is reported as an error and left out.
 * MapMapperService.GetMap builds the model map with its type, scales, extent and spatial
 * reference, and lists the layers followed by the standalone tables. The Pro maps are built in
 * memory, mostly through StandInMaps.NewRoadsLayer.
 */
using System;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Ixvetia.ArcGisApi.WcfService.Pro.Service;
using Moq;
using NUnit.Framework;
using Unity;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    [TestFixture]
    public class LayerMapperTests
    {
        /// <summary>
        /// NUnit keeps one fixture instance for all its tests, so this mock collects ShowMessage
        /// calls across them. The Times.Once check below therefore holds only while no other test
        /// here produces that error message.
        /// </summary>
        private readonly Mock<IMessageHandler> _MessageHandler = new Mock<IMessageHandler>();

        [Test]
        public void GetLayer_FeatureLayer_TakesPathVisibilityIdDataSourceSelectionAndFieldsFromPro()
        {
            var map = new Map("City");
            // Roads sits inside the group "Transport", which is why its TotalPath is ["Transport",
            // "Roads"].
            var roads = map.AddLayer(new GroupLayer("Transport")).AddLayer(StandInMaps.NewRoadsLayer());
            var definition = (CIMFeatureLayer)roads.GetDefinition();
            definition.ServiceLayerID = 7;
            definition.Visibility = false;
            // Four colour values go in, but only the first three reach SelectionColor
            // ("0,255,255").
            definition.SelectionColor = new CIMRGBColor { Values = new double[] { 0, 255, 255, 100 } };
            definition.SelectionSymbol = new CIMSymbolReference { Symbol = new CIMLineSymbol { Width = 2 } };
            roads.SetDefinition(definition);
            // Hiding NAME in the field descriptions makes the mapped field IsEnabled false. Its
            // index IDX_NAME still makes HasIndex true.
            roads.GetFieldDescriptions().Single(d => d.Name == "NAME").IsVisible = false;

            // The id resolver ignores the uri. Single asserts that one Pro feature layer yields
            // exactly one model layer.
            var layer = (Model.FeatureLayer)new LayerMapper().GetLayer(_MessageHandler.Object, roads, uri => Guid.Empty).Single();

            Assert.That(layer.TotalPath, Is.EqualTo(new[] { "Transport", "Roads" }));
            Assert.That(layer.MapName, Is.EqualTo("City"));
            Assert.That(layer.Visibility, Is.False);
            Assert.That(layer.ServiceLayerId, Is.EqualTo(7));
            // The database path comes from the DATABASE entry of the FileGDB connection that
            // NewRoadsLayer sets up, and type "E" goes with that workspace.
            Assert.That(layer.DataSource, Is.EqualTo(@"Roads;Roads;;C:\data\city.gdb;;"));
            Assert.That(layer.DataSourceType, Is.EqualTo("E"));
            Assert.That(layer.SelectionColor, Is.EqualTo("0,255,255"));
            // The selection symbol holds the line width (2) followed by the selection colour.
            Assert.That(layer.SelectionSymbol, Is.EqualTo(new[] { "2", "0,255,255" }));
            var fields = layer.Fields.ToDictionary(f => f.Name);
            Assert.That(fields["OBJECTID"].IsObjectIdField, Is.True);
            Assert.That(fields["SHAPE"].IsShapeField && fields["SHAPE"].HasIndex, Is.True);
            Assert.That(fields["NAME"].HasIndex, Is.True);
            Assert.That(fields["NAME"].IsEnabled, Is.False);
            Assert.That(fields["NAME"].Alias, Is.EqualTo("Street name"));
            Assert.That(fields["Shape_Length"].IsAnyShapeField && fields["Shape_Length"].IsNumType, Is.True);
        }

        /// <summary>
        /// Derives directly from CIMDataConnection without any members, so the mapper meets a
        /// connection type it does not handle.
        /// </summary>
        private class UnsupportedConnection : CIMDataConnection
        {
        }

        [Test]
        public void GetLayer_UnsupportedDataConnection_ReportsOnceAndLeavesTheLayerOut()
        {
            var map = new Map("City");
            var roads = map.AddLayer(StandInMaps.NewRoadsLayer(new UnsupportedConnection()));

            var layers = new LayerMapper().GetLayer(_MessageHandler.Object, roads, uri => Guid.Empty);

            Assert.That(layers, Is.Empty);
            // Exactly one ERROR message with false as the last flag. Its text starts with the
            // "GetLayer(): Exception thrown:" prefix and says the connection is "not supported".
            _MessageHandler.Verify(h => h.ShowMessage(It.Is<string>(m => m.StartsWith("GetLayer(): Exception thrown:") && m.Contains("not supported")), MessageType.ERROR, false), Times.Once);
        }

        [Test]
        public void GetMap_ProMap_GivesModelMapWithTypeScalesLayersThenTables()
        {
            // A unique temporary directory per run serves as the app directory. The finally block
            // removes it whatever the outcome.
            var directory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ixvetia-pro-" + Guid.NewGuid());
            Shared.Configuration.WOAuthorAppDirectory = directory;
            try
            {
                // The envelope (0, 0, 100, 50) gives the model XMax 100, and wkid 2056 is carried
                // into the model's SpatialReference.
                var map = new Map("City", new SpatialReference(2056, "PROJCS[\"CH1903+ / LV95\"]", LinearUnit.Meters), new Envelope(0, 0, 100, 50));
                var mapDefinition = map.GetDefinition();
                // A Pro Scene map must come out as Shared.Enums.MapType.ProScene.
                mapDefinition.MapType = MapType.Scene;
                mapDefinition.ScaleLevels = new[] { new CIMScaleLevel { ScaleValue = 1000 }, new CIMScaleLevel { ScaleValue = 5000 } };
                map.SetDefinition(mapDefinition);
                map.AddLayer(new GroupLayer("Transport")).AddLayer(StandInMaps.NewRoadsLayer());
                var table = map.AddStandaloneTable(new StandaloneTable("Owners", new Table("Owners", new TableDefinition(new[] { new Field("OBJECTID", FieldType.OID) })), new CIMAGSServiceConnection()));
                var tableDefinition = table.GetDefinition();
                // This table id becomes the ServiceLayerId of the last model entry, because tables
                // follow the layers.
                tableDefinition.ServiceTableID = 2;
                table.SetDefinition(tableDefinition);
                // ApiPro gets a fresh container, and its GetIDByUri is passed to GetMap as the id
                // resolver.
                var api = new ApiPro(new UnityContainer(), _MessageHandler.Object);

                var model = new MapMapperService().GetMap(_MessageHandler.Object, map, api, api.GetIDByUri);

                Assert.That(model.MapType, Is.EqualTo(Shared.Enums.MapType.ProScene));
                Assert.That(model.Scales, Is.EqualTo(new double[] { 1000, 5000 }));
                Assert.That(model.XMax, Is.EqualTo(100));
                Assert.That(model.SpatialReference.Wkid, Is.EqualTo(2056));
                // Expected order: group "Transport", then its child with the path joined by "//",
                // then the table "Owners".
                Assert.That(model.Layers.Select(l => l.TotalPathString), Is.EqualTo(new[] { "Transport", "Transport//Roads", "Owners" }));
                Assert.That(model.Layers.Last().ServiceLayerId, Is.EqualTo(2));
            }
            finally
            {
                if (System.IO.Directory.Exists(directory)) System.IO.Directory.Delete(directory, true);
            }
        }
    }
}

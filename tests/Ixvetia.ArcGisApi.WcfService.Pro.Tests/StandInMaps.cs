/*
 * Builds Pro objects for the tests. NewRoadsLayer returns a "Roads" feature layer with OBJECTID,
 * SHAPE, NAME (alias "Street name") and Shape_Length fields, indexed on SHAPE and NAME.
 * SetServiceLayerId writes a service layer id through the layer's definition.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Tests
{
    /// <summary>
    /// Pro maps built on the SDK stand-in: a group "Transport" with the feature layer "Roads" of a file geodatabase.
    /// </summary>
    internal static class StandInMaps
    {
        public static FeatureLayer NewRoadsLayer(CIMDataConnection dataConnection = null)
        {
            var objectId = new Field("OBJECTID", FieldType.OID);
            var shape = new Field("SHAPE", FieldType.Geometry);
            var name = new Field("NAME", FieldType.String, "Street name");
            var length = new Field("Shape_Length", FieldType.Double);
            var definition = new FeatureClassDefinition(new[] { objectId, shape, name, length },
                new[] { new Index("SHAPE", shape), new Index("IDX_NAME", name) });
            // Without a given connection, the layer reads dataset "Roads" from the file
            // geodatabase C:\data\city.gdb, which LayerMapperTests expects in the data source.
            return new FeatureLayer("Roads", new FeatureClass("Roads", definition), dataConnection ?? new CIMStandardDataConnection
            {
                Dataset = "Roads",
                WorkspaceConnectionString = @"DATABASE=C:\data\city.gdb",
                WorkspaceFactory = WorkspaceFactory.FileGDB,
            });
        }

        public static void SetServiceLayerId(Layer layer, int id)
        {
            // The definition is fetched, changed and written back with SetDefinition, as the tests
            // do elsewhere.
            var definition = layer.GetDefinition();
            definition.ServiceLayerID = id;
            layer.SetDefinition(definition);
        }
    }
}

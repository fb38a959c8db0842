/*
 * Builds a new ArcMap document on each call and publishes its layers through static fields, so a
 * test can reach and change a layer after handing the document to the code under test; each call
 * overwrites the fields of the previous one.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>
    /// Documents of the ArcMap stand-in: map "Layers" with the group "Streets" (Roads, Paths) above "Parcels", each
    /// layer's server extension holding the given ServiceLayerID.
    /// </summary>
    internal static class ArcMapDocuments
    {
        public static FeatureLayerClass Roads, Paths, Parcels;
        public static GroupLayerClass Streets;

        public static MxDocumentClass New(string title)
        {
            Streets = WithServiceLayerId(new GroupLayerClass { Name = "Streets" }, 9);
            Roads = WithServiceLayerId(new FeatureLayerClass { Name = "Roads" }, 4);
            Paths = WithServiceLayerId(new FeatureLayerClass { Name = "Paths", Visible = false }, 2);
            Parcels = WithServiceLayerId(new FeatureLayerClass { Name = "Parcels" }, 1);
            Streets.Add(Roads);
            Streets.Add(Paths);
            var map = new MapClass { Name = "Layers" };
            map.AddLayer(Streets);
            map.AddLayer(Parcels);
            return new MxDocumentClass(title, map);
        }

        /// <summary>
        /// Writes the id into the server properties of the layer's first extension and returns the
        /// same layer, so the call can wrap a constructor inside an assignment.
        /// </summary>
        public static T WithServiceLayerId<T>(T layer, int id) where T : LayerClass
        {
            ((IServerLayerExtension)layer.get_Extension(0)).ServerProperties.SetProperty("ServiceLayerID", id);
            return layer;
        }
    }
}

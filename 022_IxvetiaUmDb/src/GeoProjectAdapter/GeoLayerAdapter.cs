/*
 * Wraps a GeoLayer behind IGeoLayer, forwarding its values and wrapping its map and feature class
 * in new adapters on each read. SetFeatureClass goes the other way, unwrapping an IGeoFeatureClass
 * to store its inner object on the layer.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoLayerAdapter : IGeoLayer
    {
        public bool UseForCleanUp { get; set; } = true;

        private GeoLayer geoLayer;

        public GeoLayerAdapter(GeoLayer geoLayer)
        {
            this.geoLayer = geoLayer;
        }

        public string GUID => geoLayer.GUID;

        public string Index => geoLayer.Index;

        public GeoLayerPermission[] Permissions => geoLayer.Permissions;        

        public IGeoMap Map => new GeoMapAdapter(geoLayer.Map);

        public IGeoFeatureClass FeatureClass => new GeoFeatureClassAdapter(geoLayer?.FeatureClass);        

        public string Name
        {
            get => geoLayer.Name;
            set => geoLayer.Name = value;
        }

        public GeoLayer InnerObject => geoLayer;        

        public string Description => geoLayer.Description;

        public bool IsGroupLayer
        {
            get => geoLayer.IsGroupLayer;
            set => geoLayer.IsGroupLayer = value;
        }

        /// <summary>
        /// Explicit implementation: the public Index is read-only, so the index can be set only
        /// through an IGeoLayer reference.
        /// </summary>
        string IGeoLayer.Index
        {
            get => geoLayer.Index;
            set => geoLayer.Index = value;
        }

        public void SetFeatureClass(IGeoFeatureClass geoFc)
        {
            // Requires the argument to expose its wrapped GeoFeatureClass through InnerObject.
            geoLayer.FeatureClass = geoFc.InnerObject;
        }
    }
}

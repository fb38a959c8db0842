/*
 * Wraps a GeoMapView behind IGeoMapView and IGeoNamed, forwarding name, GUID, description,
 * permissions and deletion to the wrapped view.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoMapViewAdapter : IGeoMapView, IGeoNamed
    {
        public bool UseForCleanUp { get; set; } = true;
                
        private GeoMapView geoMapView;
        public GeoMapViewAdapter(GeoMapView geoMapView) { 
            this.geoMapView = geoMapView;
        }

        public string Name { get => geoMapView.Name; set => geoMapView.Name = value; }
        public string GUID => geoMapView.GUID;

        public string Description { get => geoMapView.Description; set => geoMapView.Description = value; }

        public GeoMapViewPermission[] Permissions => geoMapView.Permissions;

        /// <summary>
        /// Acts on the wrapped view; this adapter keeps its reference to it afterwards.
        /// </summary>
        public void Delete()
        {
            geoMapView.Delete();
        }
    }
}

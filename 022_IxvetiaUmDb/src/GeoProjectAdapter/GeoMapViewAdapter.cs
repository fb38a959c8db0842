using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Wraps a library map view; all members pass through to it.
    /// </summary>
    internal class GeoMapViewAdapter : IGeoMapView, IGeoNamed
    {
        /// <summary>
        /// Defaults to true for each new adapter.
        /// </summary>
        public bool UseForCleanUp { get; set; } = true;
                
        private GeoMapView m;
        public GeoMapViewAdapter(GeoMapView m) { 
            this.m = m;
        }

        public string Name { get => m.Name; set => m.Name = value; }
        public string GUID => m.GUID;

        public string Description { get => m.Description; set => m.Description = value; }

        public GeoMapViewPermission[] Permissions => m.Permissions;

        /// <summary>
        /// Forwards deletion to the library object; the adapter should not be used afterwards.
        /// </summary>
        public void Delete()
        {
            m.Delete();
        }
    }
}

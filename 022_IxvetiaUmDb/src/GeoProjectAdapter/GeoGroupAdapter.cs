/*
 * Wraps a GeoGroup behind IGeoGroup, forwarding GUID, Name and Description to it.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public class GeoGroupAdapter : IGeoGroup
    {
        private GeoGroup geoGroup;

        public GeoGroupAdapter(GeoGroup geoGroup)
        {
            this.geoGroup = geoGroup;
        }

        public string GUID => geoGroup.GUID;    

        public string Name
        {
            get => geoGroup.Name;
            set => geoGroup.Name = value;
        }

        public string Description
        {
            get => geoGroup.Description;
            set => geoGroup.Description = value;
        }

        /// <summary>
        /// Hands back the wrapped group itself, for callers that need the underlying object rather
        /// than the interface.
        /// </summary>
        public GeoGroup InnerObject => geoGroup;
    }
}

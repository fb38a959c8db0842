/*
 * Exposes a GeoExtentFilter's bounding box and name through two sets of same-named filter
 * interfaces, forwarding each coordinate and the name to the wrapped filter for both reads and
 * writes.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// The unqualified interfaces differ from the bralemex.UserMgmt ones, since listing one
    /// interface twice would not compile; these single members satisfy both sets.
    /// </summary>
    internal class GeoFilterExtentAdapter : IGeoExtentFilter, bralemex.UserMgmt.IGeoExtentFilter, bralemex.UserMgmt.IGeoFilter, IGeoFilter
    {
        private GeoExtentFilter geoFilter;

        public GeoFilterExtentAdapter(GeoExtentFilter geoFilter)
        {
            this.geoFilter = geoFilter;
        }

        public double MaxX
        {
            get => geoFilter.MaxX;
            set => geoFilter.MaxX = value;
        }
        public double MaxY
        {
            get => geoFilter.MaxY;
            set => geoFilter.MaxY = value;
        }
        public double MinY
        {
            get => geoFilter.MinY;
            set => geoFilter.MinY = value;
        }
        public double MinX
        {
            get => geoFilter.MinX;
            set => geoFilter.MinX = value;
        }
        public string Name
        {
            // Reads and writes the name through the GeoFilter type.
            get => ((GeoFilter)geoFilter).Name;
            set => ((GeoFilter)geoFilter).Name = value;
        }
    }
}

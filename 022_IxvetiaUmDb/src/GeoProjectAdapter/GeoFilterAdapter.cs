using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Adapter of <see cref="GeoFilter"/>
    /// </summary>
    internal class GeoFilterAdapter : IGeoFilter
    {
        /// <summary>
        /// Wrapped filter; Name reads and writes it directly.
        /// </summary>
        private GeoFilter geoFilter;

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="geoFilter">Instance of <see cref="GeoFilter"/></param>
        public GeoFilterAdapter(GeoFilter geoFilter)
        {
            // The adapter holds the given instance, so renaming through it changes the library
            // object.
            this.geoFilter = geoFilter;
        }

        /// <summary>
        /// Name of the filter
        /// </summary>
        public string Name
        {
            get { return geoFilter.Name; }
            set { geoFilter.Name = value; }
        }
    }
}

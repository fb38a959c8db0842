using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Adapter of <see cref="GeoPrintProfile"/>
    /// </summary>
    internal class GeoPrintProfileAdapter : IGeoPrintProfile
    {
        /// <summary>
        /// Wrapped print profile; every property reads and writes it directly.
        /// </summary>
        private GeoPrintProfile geoPrintProfile;

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="geoPrintProfile">Instance of <see cref="GeoPrintProfile"/></param>
        public GeoPrintProfileAdapter(GeoPrintProfile geoPrintProfile)
        {
            // The adapter holds the given instance, so changes made through it reach the library
            // object.
            this.geoPrintProfile = geoPrintProfile;
        }

        /// <summary>
        /// Name of the print profile
        /// </summary>
        public string Name
        {
            get { return geoPrintProfile.Name; }
            set { geoPrintProfile.Name = value; }
        }
    }
}

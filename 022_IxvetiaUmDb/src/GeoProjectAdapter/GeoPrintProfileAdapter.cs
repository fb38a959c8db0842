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
        private GeoPrintProfile p;

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="p">Instance of <see cref="GeoPrintProfile"/></param>
        public GeoPrintProfileAdapter(GeoPrintProfile p)
        {
            // The adapter holds the given instance, so changes made through it reach the library
            // object.
            this.p = p;
        }

        /// <summary>
        /// Name of the print profile
        /// </summary>
        public string Name
        {
            get { return p.Name; }
            set { p.Name = value; }
        }
    }
}

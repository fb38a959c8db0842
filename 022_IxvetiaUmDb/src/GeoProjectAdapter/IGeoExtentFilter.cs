/*
 * Rectangular extent filter with four settable bounds and the name taken from IGeoFilter.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// The library base is written fully qualified because this interface reuses its name, and the
    /// short name here would refer to the interface being declared.
    /// </summary>
    public interface IGeoExtentFilter: bralemex.UserMgmt.IGeoExtentFilter, IGeoFilter
    {
        double MaxX { get; set; }
        double MaxY { get; set; }
        double MinY { get; set; }
        double MinX { get; set; }
    }
}

/*
 * Common base for filters; only the editable name is shared, and IGeoExtentFilter builds on it.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoFilter
    {
        string Name { get; set; }
    }
}

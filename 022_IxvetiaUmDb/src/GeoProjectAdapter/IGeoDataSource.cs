/*
 * Data source contract that exposes the wrapped bralemex.UserMgmt object, a read-only GUID and an
 * editable name.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoDataSource
    {
        GeoDataSource InnerObject { get; }
        string GUID { get; }
        string Name { get; set; }
    }
}

/*
 * Base map contract made of the shared IGeoNamed members plus a read-only array of base map
 * permissions.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoBaseMap : IGeoNamed
    {
        GeoBaseMapPermission[] Permissions { get; }
    }
}

/*
 * Map view contract made of the IGeoNamed members plus a read-only array of map view permissions.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoMapView : IGeoNamed
    {
        GeoMapViewPermission[] Permissions { get;}
    }
}

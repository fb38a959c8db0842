/*
 * Application role contract that exposes the wrapped bralemex.UserMgmt role, its GUID and name,
 * and attaches access flags to the role.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoApplicationRole
    {
        GeoApplicationRole InnerObject { get; }
        string GUID { get; }
        string Name { get; }
        void AppendAccessFlag(IGeoApplicationAccessFlag geoTool);
    }
}

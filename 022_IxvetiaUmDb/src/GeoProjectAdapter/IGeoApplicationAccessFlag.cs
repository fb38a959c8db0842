using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Access flag of an application. InnerObject exposes the wrapped bralemex.UserMgmt object.
    /// </summary>
    public interface IGeoApplicationAccessFlag
    {
        string Name { get; }
        GeoApplicationAccessFlag InnerObject { get; }
    }
}

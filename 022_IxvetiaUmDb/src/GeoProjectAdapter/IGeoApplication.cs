/*
 * Describes an application record with editable name and description, a read-only GUID and
 * access-flag array, and factory methods that add roles and access flags to it.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoApplication
    {
        string Description { get; set; }
        IGeoApplicationAccessFlag[] AccessFlags { get; }
        string Name { get; set; }
        string GUID { get; }
 
        IGeoApplicationRole AddRole(string uM_ROLE1, string uM_DESCR_STANDARD);
        IGeoApplicationAccessFlag AddAccessFlag(string name1, string name2);
    }
}

/*
 * Feature class contract with the wrapped bralemex.UserMgmt object, GUID, editable name, its data
 * source, its permission array and its field wrappers.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoFeatureClass
    {
        GeoFeatureClass InnerObject { get; }
        string GUID { get; }
        string Name { get; set; }
        IGeoDataSource DataSource { get; }
        GeoFeatureClassPermission[] Permissions { get; }
        IGeoField[] Fields { get; }
    }
}

/*
 * Field entry, as returned by IGeoFeatureClass.Fields, with a read-only GUID and an editable name.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoField
    {
        string GUID { get; }
        string Name { get; set; }
    }
}

/*
 * Template entry with a read-only GUID and an editable name, listed by IGeoUserMgmt.FindTemplates.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoTemplate
    {
        string GUID { get; }
        string Name { get; set; }
    }
}

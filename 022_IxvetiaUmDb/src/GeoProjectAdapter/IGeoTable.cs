/*
 * Table contract tied to a data source, with a GUID, an editable name and description, a cleanup
 * flag, permissions and a Delete method.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoTable
    {
        IGeoDataSource DataSource { get; }
        string GUID { get; }
        string Name { get; set; }
        string Description { get; set; }
        bool UseForCleanUp { get; set; }
        GeoTablePermission[] Permissions { get; }
        void Delete();
    }
}

/*
 * Shared shape for named items that have a GUID, a description, a cleanup flag and a Delete
 * method; IGeoBaseMap and IGeoMapView extend it.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoNamed
    {
        string Name { get; set; }
        string GUID { get; }
        string Description { get; set; }
        bool UseForCleanUp { get; set; }
        void Delete();
    }
}

/*
 * Read and write access flags for a single field.
 */
namespace bralemex.UserMgmt
{
    public interface IGeoFieldPermission
    {
        bool CanRead { get; }
        bool CanWrite { get; }
        GeoField Field { get; }
    }
}

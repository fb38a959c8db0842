using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// User group. InnerObject exposes the wrapped bralemex.UserMgmt group.
    /// </summary>
    public interface IGeoGroup
    {
        GeoGroup InnerObject { get; }
        string Name { get; set; }
        string Description { get; set; }
    }
}

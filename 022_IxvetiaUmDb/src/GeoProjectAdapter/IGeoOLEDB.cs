using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Database connection. GetNewConnectionInstance creates a new user-management instance on
    /// every call.
    /// </summary>
    public interface IGeoOLEDB
    {
        GeoOLEDB InnerObject { get; }
        string GetDbVersion();
        /// <summary>
        /// Erstellt eine neue IGeoUserMgmt Schnittstelle
        /// </summary>
        /// <returns>IGeoUserMgmt</returns>
        IGeoUserMgmt GetNewConnectionInstance();
    }
}

/*
 * Application profile contract whose one operation attaches an existing role object to the
 * profile.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoApplicationProfile
    {
        void AppendApplicationRole(IGeoApplicationRole role2);
    }
}

/*
 * Print profile contract that exposes only an editable name; profiles are listed by
 * IGeoUserMgmt.FindPrintProfiles.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoPrintProfile
    {
        string Name { get; set; }
    }
}

/*
 * Wraps a GeoApplicationProfile behind IGeoApplicationProfile; appending a role unwraps its
 * InnerObject and passes the underlying GeoApplicationRole to the profile.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoApplicationProfileAdapter : IGeoApplicationProfile
  {
    private GeoApplicationProfile geoApplicationProfile;

    public GeoApplicationProfileAdapter(GeoApplicationProfile geoApplicationProfile)
    {
      this.geoApplicationProfile = geoApplicationProfile;
    }

    public void AppendApplicationRole( IGeoApplicationRole role2 )
    {
      this.geoApplicationProfile.AppendApplicationRole(role2.InnerObject);
    }
  }
}

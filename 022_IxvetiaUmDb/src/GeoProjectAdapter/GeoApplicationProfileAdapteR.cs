/*
 * Wraps a GeoApplicationProfile so that a role passed in as IGeoApplicationRole is unwrapped
 * through InnerObject and appended to the underlying profile.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoApplicationProfileAdapteR : IGeoApplicationProfile
  {
    private GeoApplicationProfile geoApplicationProfile;

    public GeoApplicationProfileAdapteR( GeoApplicationProfile geoApplicationProfile )
    {
      this.geoApplicationProfile = geoApplicationProfile;
    }

    public void AppendApplicationRole( IGeoApplicationRole role )
    {
      geoApplicationProfile.AppendApplicationRole( role.InnerObject );
    }
  }
}

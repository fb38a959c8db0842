using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  /// <summary>
  /// Forwards role appends to the wrapped profile using the role's inner library object.
  /// </summary>
  internal class GeoApplicationProfileAdapter : IGeoApplicationProfile
  {
    private GeoApplicationProfile p;

    public GeoApplicationProfileAdapter(GeoApplicationProfile p)
    {
      this.p = p;
    }

    public void AppendApplicationRole( IGeoApplicationRole role2 )
    {
      this.p.AppendApplicationRole(role2.InnerObject);
    }
  }
}

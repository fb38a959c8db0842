/*
 * Wraps a GeoApplicationRole, forwarding GUID and Name and exposing it as InnerObject, which the
 * profile adapters unwrap when appending the role.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoApplicationRoleAdapter : IGeoApplicationRole
  {
    private GeoApplicationRole geoApplicationRole;

    public GeoApplicationRoleAdapter( GeoApplicationRole geoApplicationRole )
    {
      this.geoApplicationRole = geoApplicationRole;
    }

    public GeoApplicationRole InnerObject => geoApplicationRole;

    public string GUID => geoApplicationRole.GUID;

    public string Name => geoApplicationRole.Name;

    /// <summary>
    /// The flag adapter is unwrapped here, so only the underlying GeoApplicationAccessFlag reaches
    /// the role.
    /// </summary>
    public void AppendAccessFlag( IGeoApplicationAccessFlag geoTool )
    {
      this.geoApplicationRole.AppendAccessFlag( geoTool.InnerObject );
    }
  }
}

/*
 * Renders one map view with its GUID, name, description and the permissions of its groups as a
 * single string.
 */
using System.Linq;

namespace Ixvetia.UmDb.Model.InformationTree
{
  public class MapView
  {
    public GeoProjectAdapter.IGeoMapView GeoMapView { get; internal set; }

    public override string ToString()
    {
      var rights = string.Join( ";", GeoMapView.Permissions.Select( c2 =>
        $"GeoMapViewPermission: {c2.GUID}({c2.Group.Name}: Users: {string.Join( ",", c2.Group.Users.Select( c3 => c3.Name ) )}/{string.Join( ",", c2.Group.UsersNotAssociated.Select( c3 => c3.Name ) )}, Restrict: {c2.Restrict})" ) );
      // With no permissions the string ends after the description, with no trailing semicolon.
      return $"MapViewId: {GeoMapView?.GUID}, name: {GeoMapView?.Name}, description: {GeoMapView?.Description}" + ( string.IsNullOrEmpty( rights ) ? string.Empty : ";" + rights );
    }
  }
}

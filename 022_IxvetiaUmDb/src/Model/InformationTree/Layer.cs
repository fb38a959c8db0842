/*
 * Turns a layer into one diagnostic string: its view permissions, then, when a feature class is
 * attached, the per-field permissions and the table permissions along with the data source's id
 * and name.
 */
using System;
using System.Linq;

namespace Ixvetia.UmDb.Model.InformationTree
{
  public class Layer
  {
    public GeoProjectAdapter.IGeoLayer LayerObject { get; private set; }

    public Layer( GeoProjectAdapter.IGeoLayer l )
    {
      LayerObject = l;
    }

    public override string ToString()
    {
      // Each permission lists the group's associated users, a slash, then its not-associated
      // users, and permissions are joined with semicolons.
      var rights = String.Join(";", LayerObject.Permissions.Select(c2 => $"GeoLayerPermission: {c2.GUID}({c2.Group.Name}: Users: {String.Join(",", c2.Group.Users.Select(c3 => c3.Name))}/{String.Join(",", c2.Group.UsersNotAssociated.Select(c3 => c3.Name))}, Filter: {c2.Filter?.Name})"));

      // Left empty whenever the feature class or its inner object is null, so the Permissions
      // access inside only runs on an attached feature class.
      string table = LayerObject?.FeatureClass?.InnerObject == null ? string.Empty : string.Join(";", LayerObject?.FeatureClass?.Permissions.Select(c2 => $"GeoFeatureClassPermission: {c2.GUID}({c2.Group.Name}, Users: {String.Join(",", c2.Group.Users.Select(c3 => c3.Name))}/{String.Join(",", c2.Group.UsersNotAssociated.Select(c3 => c3.Name))}, Filter: {c2.Filter?.Name})"));

      // Field permission users are joined by their own ToString through the object[] cast, not by
      // Name as in the other parts.
      string fieldRights = LayerObject?.FeatureClass?.InnerObject == null ? string.Empty : string.Join(";", LayerObject?.FeatureClass?.InnerObject.Fields.Select(c2 => $"{c2.GUID}({c2.Name}: {String.Join(",", c2.Permissions.Select(perm => $"GeoFieldPermission: (Users: {String.Join(",", (object[])perm.Group?.Users)}, CanRead: {perm.CanRead}, CanWrite: {perm.CanWrite})"))}), {String.Join(";", c2.Permissions.Select(c3 => c3.Group?.UsersNotAssociated).Select(perms2 => String.Join(",", (object[])perms2)))})"));

      string derivedDS = LayerObject?.FeatureClass?.InnerObject == null ? string.Empty : $"FCID: {LayerObject?.FeatureClass?.GUID}/{LayerObject?.FeatureClass?.GUID}({fieldRights}), DSID: {LayerObject?.FeatureClass?.DataSource?.GUID}/{LayerObject?.FeatureClass?.DataSource?.Name}({table})";
      return $"LayerId: {LayerObject?.GUID}, name: {LayerObject?.Name}, description: {LayerObject?.Description}, ViewPermissions({rights}), DerivedDataSource({derivedDS})";
    }
  }
}

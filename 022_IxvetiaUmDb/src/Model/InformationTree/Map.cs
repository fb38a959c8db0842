/*
 * Holds one map together with Layer wrappers for its layers and renders the map and its
 * permissions as a single string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.UmDb.Model.InformationTree
{
  public class Map
  {
    private GeoProjectAdapter.IGeoMap _geoMap;

    public GeoProjectAdapter.IGeoMap GeoMap { get => _geoMap; internal set => _geoMap = value; }

    public List<Layer> Layers { get; internal set; }

    public Map( GeoProjectAdapter.IGeoMap geoMap )
    {
      GeoMap = geoMap;
      // Layers is built once from the map's layers at construction.
      this.Layers = this.GeoMap.Layers.Select( b => new Layer( b ) ).ToList();
    }

    public override string ToString()
    {
      var rights = string.Join( ";", GeoMap.Permissions.Select( c2 =>
        $"GeoMapPermission: {c2.GUID}({c2.Group.Name}: Users: {String.Join( ",", c2.Group.Users.Select( c3 => c3.Name ) )}/{String.Join( ",", c2.Group.UsersNotAssociated.Select( c3 => c3.Name ) )}, Restrict: {c2.Restrict})" ) );
      // The permission part and its leading semicolon are left out when the map has no
      // permissions, giving e.g. "MapId: 7, name: A, description: B".
      return $"MapId: {GeoMap?.GUID}, name: {GeoMap?.Name}, description: {GeoMap?.Description}" + ( string.IsNullOrEmpty( rights ) ? string.Empty : ";" + rights );
    }
  }
}

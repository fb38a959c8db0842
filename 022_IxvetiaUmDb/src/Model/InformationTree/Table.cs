/*
 * Renders a table with its group permissions and the GUID and name of its data source as one
 * string, keeping the wrapped table private.
 */
using System.Linq;

namespace Ixvetia.UmDb.Model.InformationTree
{
  public class Table
  {
    private GeoProjectAdapter.IGeoTable _geoTable;

    private GeoProjectAdapter.IGeoTable GeoTable { get => _geoTable; set => _geoTable = value; }

    public string Name => GeoTable?.Name;
    public string GUID => GeoTable?.GUID;
    public string Description => GeoTable?.Description;

    public Table( GeoProjectAdapter.IGeoTable table )
    {
      GeoTable = table;
    }

    public override string ToString()
    {
      var rights = string.Join( ";", GeoTable.Permissions.Select( c2 =>
        $"GeoTablePermission: {c2.GUID}({c2.Group.Name}, Users: {string.Join( ",", c2.Group.Users.Select( c3 => c3.Name ) )}/{string.Join( ",", c2.Group.UsersNotAssociated.Select( c3 => c3.Name ) )}, Filter: {c2.Filter?.Name})" ) );

      // Permissions sit between the description and the data source part and, with their leading
      // semicolon, are dropped when there are none.
      return $"TableId: {GeoTable?.GUID}, name: {GeoTable?.Name}, description: {GeoTable?.Description}" + ( string.IsNullOrEmpty( rights ) ? string.Empty : ";" + rights ) + $", DataSource({GeoTable?.DataSource?.GUID}/{GeoTable?.DataSource?.Name}";
    }

  }
}

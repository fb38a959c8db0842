/*
 * Wraps a GeoDataSourceJDBC so it can stand in wherever an IGeoDataSource or IGeoDataSourceJDBC is
 * expected.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoDataSourceJDBCAdapter : IGeoDataSourceJDBC, IGeoDataSource
  {
    private GeoDataSourceJDBC _GeoDataSourceJDBC;

    public GeoDataSourceJDBCAdapter(GeoDataSourceJDBC geoDataSourceJDBC)
    {
      _GeoDataSourceJDBC = geoDataSourceJDBC;
    }

    /// <summary>
    /// Returned under the GeoDataSource type so callers that unwrap plain data sources accept it
    /// too.
    /// </summary>
    public GeoDataSource InnerObject => _GeoDataSourceJDBC;

    public string GUID => _GeoDataSourceJDBC.GUID;

    public string Name { get => _GeoDataSourceJDBC.Name; set => _GeoDataSourceJDBC.Name = value; }
  }
}

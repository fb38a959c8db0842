/*
 * Wraps a GeoDataSource, passing GUID and Name through and exposing the wrapped object as
 * InnerObject for code that needs the underlying type.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  internal class GeoDataSourceAdapter : IGeoDataSource
  {
    private GeoDataSource _GeoDataSource;

    public GeoDataSourceAdapter(GeoDataSource p)
    {
      _GeoDataSource = p;
    }

    public GeoDataSource InnerObject { get => _GeoDataSource; }
    public string GUID => _GeoDataSource.GUID;
    public string Name { get => _GeoDataSource.Name; set => _GeoDataSource.Name = value; }
  }
}

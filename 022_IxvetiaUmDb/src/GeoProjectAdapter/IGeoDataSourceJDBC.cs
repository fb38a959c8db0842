namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// JDBC data source; used wherever a plain data source is expected.
    /// </summary>
    public interface IGeoDataSourceJDBC : IGeoDataSource
    {
    }
}

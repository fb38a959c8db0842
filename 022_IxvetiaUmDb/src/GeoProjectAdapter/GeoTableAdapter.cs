/*
 * Wraps a GeoTable behind IGeoTable, forwarding name, description, permissions and deletion, and
 * wrapping its data source in a new GeoDataSourceAdapter on each read.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoTableAdapter : IGeoTable
    {
        public bool UseForCleanUp { get; set; } = true;
                
        private GeoTable geoTable;

        public GeoTableAdapter(GeoTable geoTable)
        {
            this.geoTable = geoTable;
        }

        public string GUID => geoTable.GUID;

        public string Name
        {
            get => geoTable.Name;
            set => geoTable.Name = value;
        }

        public GeoTablePermission[] Permissions => geoTable.Permissions;

        /// <summary>
        /// Each read makes a new adapter, so two reads do not yield the same object.
        /// </summary>
        public IGeoDataSource DataSource => new GeoDataSourceAdapter(geoTable.DataSource);

        public string Description
        {
            get => geoTable.Description;
            set => geoTable.Description = value;
        }

        public void Delete()
        {
            geoTable.Delete();
        }
    }
}

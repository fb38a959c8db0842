/*
 * Wraps a GeoOLEDB connection description and uses it both to query the database version and to
 * open user-management connections.
 */
using bralemex.UserMgmt;
using Ixvetia.UmDb;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public class GeoOLEDBAdapter : IGeoOLEDB
    {
        private GeoOLEDB _GeoOLEDBXML;

        public GeoOLEDBAdapter(GeoOLEDB geoOLEDBXML)
        {
            this._GeoOLEDBXML = geoOLEDBXML;
        }

        public GeoOLEDB InnerObject => this._GeoOLEDBXML;

        public string GetDbVersion()
        {
            return GeoUserMgmt.GetDBVersion(this._GeoOLEDBXML);
        }

        public IGeoUserMgmt GetNewConnectionInstance()
        {
            // Every call builds a separate GeoUserMgmt on the same GeoOLEDB, wrapped in a new
            // adapter.
            return new GeoUserMgmtAdapter(new GeoUserMgmt(_GeoOLEDBXML));            
        }
    }
}

/*
 * Wraps a GeoField behind IGeoField; GUID is read-only and Name reads and writes straight through
 * to the wrapped field.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public class GeoFieldAdapter : IGeoField
    {
        private GeoField geoField;

        public GeoFieldAdapter(GeoField geoField)
        {
            this.geoField = geoField;
        }

        public string GUID => geoField.GUID;

        public string Name
        {
            get => geoField.Name;
            set => geoField.Name = value;
        }
    }
}

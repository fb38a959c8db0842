/*
 * Presents a GeoFeatureClass as IGeoFeatureClass, forwarding reads and wrapping linked objects in
 * further adapters; GUID, Name and Permissions return null when no class is wrapped, as
 * GeoLayerAdapter.FeatureClass may hand in.
 */
using System.Linq;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoFeatureClassAdapter : IGeoFeatureClass
    {
        private GeoFeatureClass _Fc;

        public GeoFeatureClassAdapter(GeoFeatureClass fc)
        {
            _Fc = fc;
        }

        public GeoFeatureClass InnerObject => _Fc;


        public string GUID
        {
            get => _Fc?.GUID;            
        }

        public IGeoDataSource DataSource => new GeoDataSourceAdapter(_Fc?.DataSource);          

        public GeoFeatureClassPermission[] Permissions => _Fc?.Permissions;               

        public string Name
        {
            get => _Fc?.Name;
            set => _Fc.Name = value;
        }

        /// <summary>
        /// Each read builds a fresh array of new field adapters, or null when no class is wrapped.
        /// </summary>
        public IGeoField[] Fields => _Fc?.Fields.Select(f => new GeoFieldAdapter(f)).ToArray();        
    }
}

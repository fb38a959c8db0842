/*
 * Wraps a GeoTemplate behind IGeoTemplate; Name reads and writes straight through to the wrapped
 * template and GUID is read-only.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoTemplateAdapter : IGeoTemplate
    {
        private GeoTemplate geoTemplate;

        public GeoTemplateAdapter(GeoTemplate geoTemplate)
        {
            this.geoTemplate = geoTemplate;
        }

        public string Name
        {
            get => geoTemplate.Name;
            set => geoTemplate.Name = value;
        }

        public string GUID => geoTemplate.GUID;
    }
}

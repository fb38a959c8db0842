/*
 * Asks the ArcGIS version manager for the active installed version and returns only the first
 * version string it reports, ignoring the product code and the second string.
 */
using ArcGISVersionLib;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api
{
    public class ArcMapHelper
    {
        public string GetArcMapVersion()
        {
            VersionManager version = new VersionManager();
            esriProductCode productCode;
            string version1;
            string version2;
            version.GetActiveVersion(out productCode, out version1, out version2);

            return version1;
        }
    }
}

// Stand-in for the ArcMap host's version library (ArcGISVersionLib), which no registry serves.
// Only the member this project calls; esriProductCode is part 014's declaration.
namespace ArcGISVersionLib
{
    /// <summary>Reports the host installation the process runs in: this stand-in host is ArcGIS Desktop 10.8.</summary>
    public class VersionManager
    {
        private const string StandInVersion = "10.8";

        public void GetActiveVersion(out esriProductCode productCode, out string version, out string path)
        {
            productCode = esriProductCode.esriArcGISDesktop;
            version = StandInVersion;
            path = System.AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}

// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Geometry), which no registry serves.
// Only the members this project calls.
namespace ESRI.ArcGIS.Geometry
{
    public enum esriUnits
    {
        esriUnknownUnits = 0,
        esriInches = 1,
        esriPoints = 2,
        esriFeet = 3,
        esriYards = 4,
        esriMiles = 5,
        esriNauticalMiles = 6,
        esriMillimeters = 7,
        esriCentimeters = 8,
        esriMeters = 9,
        esriKilometers = 10,
        esriDecimalDegrees = 11,
        esriDecimeters = 12,
    }

    /// <summary>
    /// Only codes 0 to 4; ArcObjects also names Envelope, MultiPatch and further geometry types.
    /// </summary>
    public enum esriGeometryType
    {
        esriGeometryNull = 0,
        esriGeometryPoint = 1,
        esriGeometryMultipoint = 2,
        esriGeometryPolyline = 3,
        esriGeometryPolygon = 4,
    }

    public interface IEnvelope
    {
        double XMin { get; }
        double XMax { get; }
        double YMin { get; }
        double YMax { get; }
        IEnvelope Envelope { get; }
    }

    public interface ISpatialReference
    {
        int FactoryCode { get; }
    }

    public interface IESRISpatialReferenceGEN
    {
        void ExportToESRISpatialReference(out string buffer, out int bytes);
    }
}

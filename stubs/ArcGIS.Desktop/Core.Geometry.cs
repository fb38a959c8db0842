// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Core.Geometry): envelopes, coordinates, spatial references and units.
namespace ArcGIS.Core.Geometry
{
    public struct Coordinate2D
    {
        public Coordinate2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// This stub's envelope has a public constructor and carries no spatial reference. In the SDK,
    /// envelopes come from builders and keep the spatial reference they were made in.
    /// </summary>
    public class Envelope
    {
        public Envelope(double xMin, double yMin, double xMax, double yMax, double zMin = 0, double zMax = 0)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
            ZMin = zMin;
            ZMax = zMax;
        }

        public double XMin { get; }
        public double XMax { get; }
        public double YMin { get; }
        public double YMax { get; }
        public double ZMin { get; }
        public double ZMax { get; }
        public Coordinate2D CenterCoordinate => new Coordinate2D((XMin + XMax) / 2, (YMin + YMax) / 2);

        public override string ToString() => $"({XMin:0.##}, {YMin:0.##}) - ({XMax:0.##}, {YMax:0.##})";
    }

    public static class EnvelopeBuilder
    {
        public static Envelope CreateEnvelope(Coordinate2D corner1, Coordinate2D corner2)
        {
            return new Envelope(System.Math.Min(corner1.X, corner2.X), System.Math.Min(corner1.Y, corner2.Y),
                System.Math.Max(corner1.X, corner2.X), System.Math.Max(corner1.Y, corner2.Y));
        }
    }

    public enum UnitType
    {
        Unknown = 0,
        Linear = 1,
        Angular = 2,
        Area = 3
    }

    public class Unit
    {
        public Unit(string name, int factoryCode, UnitType unitType, double conversionFactor)
        {
            Name = name;
            FactoryCode = factoryCode;
            UnitType = unitType;
            ConversionFactor = conversionFactor;
        }

        public string Name { get; }
        public int FactoryCode { get; }
        public UnitType UnitType { get; }
        /// <summary>Size of one unit in the base unit (metres for linear units).</summary>
        public double ConversionFactor { get; }
    }

    public class LinearUnit : Unit
    {
        public LinearUnit(string name, int factoryCode, double metersPerUnit) : base(name, factoryCode, UnitType.Linear, metersPerUnit)
        {
        }

        public static LinearUnit Meters { get; } = new LinearUnit("Meter", 9001, 1.0);
        public static LinearUnit Millimeters { get; } = new LinearUnit("Millimeter", 1025, 0.001);
        public static LinearUnit Inches { get; } = new LinearUnit("Inch", 109008, 0.0254);

        public double ConvertFromMeters(double meters) => meters / ConversionFactor;

        public double ConvertToMeters(double distance) => distance * ConversionFactor;
    }

    public class SpatialReference
    {
        public SpatialReference(int wkid, string wkt, Unit unit)
        {
            Wkid = wkid;
            Wkt = wkt;
            Unit = unit;
        }

        public int Wkid { get; }
        public string Wkt { get; }
        public Unit Unit { get; }
    }
}

/*
 * Holds a named three-dimensional extent with an external call id, marked serializable.
 */
namespace Ixvetia.XmlModel.Bralemex.Model
{
    [System.Serializable]
    public class SpatialBookmarkDto
    {
        /// <summary>
        /// Copies each argument as given, with no check that a minimum is below its maximum; there
        /// is no parameterless constructor.
        /// </summary>
        public SpatialBookmarkDto(string name, double xmin, double xmax,
            double ymin, double ymax, double zmin, double zmax, string extCallId)
        {
            Name = name;

            XMin = xmin;
            XMax = xmax;
            YMin = ymin;
            YMax = ymax;
            ZMin = zmin;
            ZMax = zmax;

            ExtCallId = extCallId;
        }

        public string Name { get; set; }

        public double XMin { get; set; }

        public double XMax { get; set; }

        public double YMin { get; set; }

        public double YMax { get; set; }

        public double ZMin { get; set; }

        public double ZMax { get; set; }

        public string ExtCallId { get; set; }
    }
}

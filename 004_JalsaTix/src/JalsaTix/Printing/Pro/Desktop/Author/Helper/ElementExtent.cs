/*
 * Immutable rectangle given by its minimum and maximum X and Y, with a conversion that returns a
 * new extent in another linear unit.
 */
using ArcGIS.Core.Geometry;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public sealed class ElementExtent : IElementExtent
    {
        public double XMin { get; }

        public double XMax { get; }

        public double YMin { get; }

        public double YMax { get; }

        public ElementExtent(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }

        /// <summary>
        /// Treats the stored bounds as millimetres and converts each of the four separately. For
        /// example, with centimetres as the unit, 25 becomes 2.5. The current instance is left
        /// unchanged.
        /// </summary>
        public IElementExtent ConvertFromMilimetersTo(LinearUnit unit)
        {
            double xMin = unit.ConvertFromMilimeters(XMin);
            double xMax = unit.ConvertFromMilimeters(XMax);
            double yMin = unit.ConvertFromMilimeters(YMin);
            double yMax = unit.ConvertFromMilimeters(YMax);

            return new ElementExtent(xMin, xMax, yMin, yMax);
        }
    }
}

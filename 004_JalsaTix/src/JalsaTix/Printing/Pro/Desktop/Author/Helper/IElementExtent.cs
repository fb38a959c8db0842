/*
 * Read-only X and Y bounds of an element extent, which can be converted from millimeters to
 * another linear unit.
 */
using ArcGIS.Core.Geometry;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public interface IElementExtent
    {
        double XMax { get; }

        double XMin { get; }

        double YMax { get; }

        double YMin { get; }

        IElementExtent ConvertFromMilimetersTo(LinearUnit unit);
    }
}

/*
 * Extension helpers for the page size of a layout view and for millimetre conversion with a
 * LinearUnit, which goes through meters.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public static class LayoutViewExtensions
    {
        public static double Width(this LayoutView view)
        {
            return view.Layout.GetPage().Width;
        }

        public static double Height(this LayoutView view)
        {
            return view.Layout.GetPage().Height;
        }

        /// <summary>
        /// For example, 25 mm becomes 0.025 m, which an inch unit then turns into about 0.984.
        /// </summary>
        public static double ConvertFromMilimeters(this LinearUnit unit, double milimeters)
        {
            var meters = milimeters / 1000;

            return unit.ConvertFromMeters(meters);
        }

        public static double ConvertToMilimeters(this LinearUnit unit, double distance)
        {
            var meters = unit.ConvertToMeters(distance);

            return meters * 1000;
        }
    }
}

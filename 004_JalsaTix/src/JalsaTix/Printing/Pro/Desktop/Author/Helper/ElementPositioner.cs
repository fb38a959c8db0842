/*
 * Turns millimetre sizes into the layout page's own units and hands them to a positioner, together
 * with the page width and height, to compute extents and positions. The page width and height are
 * already in page units, so each millimetre input is converted through the page's LinearUnit
 * first. Only the fixed extent skips the positioner and converts its four edges directly.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public class ElementPositioner
    {
        /// <summary>
        /// Default size of the caption and value text boxes in millimetres. The properties below
        /// convert it to page units on each use.
        /// </summary>
        private const double DefaultTextElementWidthInMilimeter = 30.0;
        private const double DefaultTextElementHeightInMilimeter = 6.4;

        private readonly CIMPage _page;
        private readonly IPositioner _positioner;

        /// <summary>
        /// Takes the page from the layout and the positioner from the module's GM. Reading GM also
        /// starts logging setup, which the module performs only once.
        /// </summary>
        public ElementPositioner(Layout layout) : this(layout.GetPage(), PrintingAuthorModule.Current.GM)
        {
        }

        internal ElementPositioner(CIMPage page, IPositioner positioner)
        {
            _page = page;
            _positioner = positioner;
        }

        private double LayoutHeight => _page.Height;
        private double LayoutWidth => _page.Width;
        private double DefaultTextElementWidth => CalculatePageUnitsFrom(DefaultTextElementWidthInMilimeter);
        private double DefaultTextElementHeight => CalculatePageUnitsFrom(DefaultTextElementHeightInMilimeter);

        public IElementExtent CalculateExtentFilled(double bufferInMilimeter)
        {
            // The buffer is converted to page units before it reaches the positioner, so it
            // matches the page width and height passed alongside it.
            var buffer = CalculatePageUnitsFrom(bufferInMilimeter);
            return _positioner.DetermineExtentFillLayout(LayoutWidth, LayoutHeight, buffer);
        }

        private double CalculatePageUnitsFrom(double lengthInMilimeter)
        {
            return _page.Units.ConvertFromMilimeters(lengthInMilimeter);
        }

        public IElementExtent CalculateExtentInMiddle(double elementWidthInMilimeter, double elementHeightInMilimeter)
        {
            var elementWidth = CalculatePageUnitsFrom(elementWidthInMilimeter);
            var elementHeight = CalculatePageUnitsFrom(elementHeightInMilimeter);

            return _positioner.DetermineExtentInMiddle(LayoutWidth, LayoutHeight, elementWidth, elementHeight);
        }

        /// <summary>
        /// The arguments map left to XMin, right to XMax, bottom to YMin and top to YMax. The
        /// millimetre extent is then converted to page units.
        /// </summary>
        public IElementExtent CalculateFixedExtend(double leftInMilimeter, double rightInMilimeter, double bottomInMilimeter, double topInMilimeter)
        {
            var extentInMilimeter = new ElementExtent(leftInMilimeter, rightInMilimeter, bottomInMilimeter, topInMilimeter);
            return extentInMilimeter.ConvertFromMilimetersTo(_page.Units);
        }

        public IElementPosition CalculatePositionForCaption()
        {
            return _positioner.DeterminePositionForCaption(LayoutWidth, LayoutHeight, DefaultTextElementWidth, DefaultTextElementHeight);
        }

        public IElementPosition CalculatePositionForValue()
        {
            return _positioner.DeterminePositionForValue(LayoutWidth, LayoutHeight, DefaultTextElementWidth, DefaultTextElementHeight);
        }
    }
}

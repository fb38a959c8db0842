/*
 * Computes where elements go on a layout from its width and height, and returns either a full
 * extent or a single position.
 */
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    public interface IPositioner
    {
        IElementExtent DetermineExtentInMiddle(double layoutWidth, double layoutHeight, double elementWidth, double elementHeight);

        IElementExtent DetermineExtentFillLayout(double layoutWidth, double layoutHeight, double buffer);

        /// <summary>
        /// Caption and value placement take the average width and height of the items being placed,
        /// not the size of one item.
        /// </summary>
        IElementPosition DeterminePositionForCaption(double layoutWidth, double layoutHeight, double averageCaptionWidth,
            double averageCaptionHeight);

        IElementPosition DeterminePositionForValue(double layoutWidth, double layoutHeight, double averageValueWidth,
            double averageValueHeight);
    }
}

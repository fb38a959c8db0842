/*
 * Immutable X and Y position of a layout element, set once in the constructor.
 */
namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public class ElementPosition : IElementPosition
    {
        public double PosX { get; }

        public double PosY { get; }

        public ElementPosition(double posX, double posY)
        {
            PosX = posX;
            PosY = posY;
        }
    }
}

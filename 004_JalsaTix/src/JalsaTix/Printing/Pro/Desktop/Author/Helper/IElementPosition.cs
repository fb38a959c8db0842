/*
 * A read-only X and Y position for placing a layout element.
 */
namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    public interface IElementPosition
    {
        double PosX { get; }

        double PosY { get; }
    }
}

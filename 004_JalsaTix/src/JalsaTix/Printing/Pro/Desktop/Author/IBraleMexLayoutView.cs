using ArcGIS.Desktop.Layouts;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    /// <summary>
    /// Wraps a layout together with its page size in millimetres and name-based element lookup and
    /// selection.
    /// </summary>
    public interface IBraleMexLayoutView
    {
        /// <summary>
        /// Stays in millimetres whatever unit the layout uses.
        /// </summary>
        double WidthInMilimeter { get; }

        double HeightInMilimeter { get; }

        /// <summary>
        /// Checks if the element with the <paramref name="elementName"/> exists in the layout.
        /// </summary>
        /// <param name="elementName">The name of the element which will be checked.</param>
        /// <returns>Returns true if the element exists, false if the element not exists. Null if the <paramref name="elementName"/> is not unique in the layout.</returns>
        bool? DoesElementAlreadyExists(string elementName);

        /// <summary>
        /// Element names are matched as given; passing none selects nothing.
        /// </summary>
        void SelectElements(params string[] elementNames);

        Layout Layout { get; }
    }
}

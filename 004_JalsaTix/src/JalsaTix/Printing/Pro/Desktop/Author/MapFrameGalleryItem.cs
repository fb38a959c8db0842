/*
 * Gallery item for a map frame; it forwards its technical name, brush, text, icon and tooltip to
 * AuthorGalleryItem with an empty last argument.
 */
using System.Windows.Media;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    /// <summary> Gallery item for a map frame </summary>
    public class MapFrameGalleryItem : AuthorGalleryItem
    {
        public MapFrameGalleryItem(string technicalName, Brush foreground, string text, object icon, string tooltip)
            : base(technicalName, foreground, text, icon, tooltip, string.Empty)
        { }
    }
}

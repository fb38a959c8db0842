/*
 * Gallery item for a scale line; it forwards its values to AuthorGalleryItem with an empty last
 * argument.
 */
using System.Windows.Media;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class ScaleLineGalleryItem : AuthorGalleryItem
    {
        public ScaleLineGalleryItem(string technicalName, Brush foreground, string text, object icon, string tooltip) : base(technicalName, foreground, text, icon, tooltip, string.Empty)
        {
        }
    }
}

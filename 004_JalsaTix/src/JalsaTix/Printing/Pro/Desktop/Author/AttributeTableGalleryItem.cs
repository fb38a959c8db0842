/*
 * Gallery item for attribute table frames; it adds nothing and passes every argument to the base
 * item.
 */
using System.Windows.Media;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class AttributeTableGalleryItem : AuthorGalleryItem
    {
        public AttributeTableGalleryItem(string name, Brush foreground, string text, object icon = null, string tooltip = "", string group = "")
            : base(name, foreground, text, icon, tooltip, group)
        { }
    }
}

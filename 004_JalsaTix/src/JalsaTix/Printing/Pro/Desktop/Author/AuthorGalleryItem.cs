/*
 * Gallery entries for the author galleries: the base adds a name and a foreground brush to the
 * ArcGIS Pro gallery item, and the logo variant also carries a width and a height. The brush
 * setter is protected so subclasses can recolor an entry after it is created.
 */
using System.Windows.Media;
using ArcGIS.Desktop.Framework.Contracts;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    public abstract class AuthorGalleryItem : GalleryItem
    {
        public Brush Foreground { get; protected set; }
        public string Name { get; }

        protected AuthorGalleryItem(string name, Brush foreground, string text, object icon = null, string tooltip = "", string group = "") : base(text, icon, tooltip, group)
        {
            Name = name;
            Foreground = foreground;
        }
    }

    public class LogoGalleryItem : AuthorGalleryItem
    {
        public double Width { get; }

        public double Height { get; }

        public LogoGalleryItem(string name, Brush foreground, double width, double height, string text, object icon = null, string tooltip = "", string group = "") : base(name, foreground, text, icon, tooltip, group)
        {
            Width = width;
            Height = height;
        }
    }
}

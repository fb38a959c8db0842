/*
 * Function field entry: the base Name holds the caption element's technical name and
 * TechnicalNameValue holds the value element's; SetForeGround lets the gallery recolor an entry
 * between openings.
 */
using System.Windows.Media;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    public class FunctionFieldGalleryItem : AuthorGalleryItem
    {
        public string TechnicalNameValue { get; }

        public FunctionFieldGalleryItem(string technicalName, string technicalNameValue, Brush foreground, string text, object icon = null, string tooltip = "", string group = "") : base(technicalName, foreground, text, icon, tooltip, group)
        {
            TechnicalNameValue = technicalNameValue;
        }

        public void SetForeGround(Brush color)
        {
            Foreground = color;
        }
    }
}

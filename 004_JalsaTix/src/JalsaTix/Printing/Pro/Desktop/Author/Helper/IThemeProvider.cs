/*
 * Supplies a named theme's brushes for enabled and disabled states, plain or colored, and looks up
 * images by name.
 */
using System.Windows.Media;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    internal interface IThemeProvider
    {
        SolidColorBrush Disabled { get; }

        SolidColorBrush DisabledColored { get; }

        SolidColorBrush Enabled { get; }

        SolidColorBrush EnabledColored { get; }

        string Name { get; }

        ImageSource GetImageSource(string imageName);
    }
}

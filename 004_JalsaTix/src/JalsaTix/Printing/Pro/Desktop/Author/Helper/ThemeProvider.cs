/*
 * Holds a theme's name, four brushes built from the given colors, and a delegate that loads images
 * by name. The field classes read the Enabled and Disabled brushes and request their icon files
 * through GetImageSource.
 */
using System;
using System.Windows.Media;

namespace JalsaTix.Printing.Pro.Desktop.Author.Helper
{
    internal class ThemeProvider : IThemeProvider
    {
        private readonly Func<string, ImageSource> _getImage;

        public ThemeProvider(string name,
            Color enabled, Color disabled,
            Color enabledColored, Color disabledColored,
            Func<string, ImageSource> getImage)
        {
            // A null image loader fails at construction instead of on the first GetImageSource
            // call.
            _getImage = getImage ?? throw new ArgumentNullException(nameof(getImage));
            Enabled = new SolidColorBrush(enabled);
            Disabled = new SolidColorBrush(disabled);
            EnabledColored = new SolidColorBrush(enabledColored);
            DisabledColored = new SolidColorBrush(disabledColored);
            Name = name;
        }

        public string Name { get; }
        public SolidColorBrush Enabled { get; }
        public SolidColorBrush Disabled { get; }
        public SolidColorBrush EnabledColored { get; }
        public SolidColorBrush DisabledColored { get; }

        public ImageSource GetImageSource(string imageName)
        {
            // The image name is passed to the delegate unchanged, including any suffix such as "
            // Disabled.png" that the caller added.
            return _getImage.Invoke(imageName);
        }
    }
}

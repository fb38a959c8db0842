/*
 * Builds the gallery item for a map frame element named after a map. If an element with that map
 * name already exists in the layout view, the item gets the theme's disabled icon and brush,
 * otherwise the enabled ones.
 */
using System.Windows;
using System.Windows.Media;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal class MapFrameField : AuthorField<MapFrameGalleryItem>
    {
        private readonly string _mapName;
        private readonly string _imageName;

        public MapFrameField(string name, string mapName,
            string imageName, INotificationService notificationService) :
            base(name, notificationService)
        {
            _mapName = mapName;
            _imageName = imageName;
        }

        public override MapFrameGalleryItem CreateGalleryItem(IThemeProvider themeProvider,
                                                              IBraleMexLayoutView view)
        {
            // Unlike the text and logo fields, the map name is checked as given with no braces
            // added, so only an element named exactly like the map disables the item.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, _mapName))
            {
                Debug($"Create disabled map element '{_mapName}' in {themeProvider.Name} theme!");
                var imageSource = themeProvider.GetImageSource($"{_imageName} Disabled.png");
                return CreateGalleryItem(imageSource, themeProvider.Disabled);
            }
            else
            {
                Debug($"Create enabled map element '{_mapName}' in {themeProvider.Name} theme!");
                var imageSource = themeProvider.GetImageSource($"{_imageName}.png");
                return CreateGalleryItem(imageSource, themeProvider.Enabled);
            }
        }

        private MapFrameGalleryItem CreateGalleryItem(ImageSource image, SolidColorBrush color)
        {
            // The description is generated from the field name, while the map name becomes the
            // element name of the item.
            return new MapFrameGalleryItem(_mapName, color, Name, image, $"Create a map element for the {Name}.");
        }
    }
}

/*
 * Builds the gallery item for a scale line element, using the field's own name as the element name
 * to look for in the layout view. A match gives the disabled icon and brush, and no match gives
 * the enabled ones. The tooltip is the text passed to the constructor rather than a generated one.
 */
using System.Windows;
using System.Windows.Media;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal class ScaleLineField : AuthorField<ScaleLineGalleryItem>
    {
        private readonly string _imageName;
        private readonly string _toolTip;

        public ScaleLineField(string name, string imageName, string toolTip, INotificationService notificationService) :
            base(name, notificationService)
        {
            _imageName = imageName;
            _toolTip = toolTip;
        }

        public override ScaleLineGalleryItem CreateGalleryItem(IThemeProvider themeProvider, IBraleMexLayoutView view)
        {
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, Name))
            {
                Debug($"Create disabled scale line element '{Name}' in {themeProvider.Name} theme!");
                var imageSource = themeProvider.GetImageSource($"{_imageName} Disabled.png");
                return CreateGalleryItem(imageSource, themeProvider.Disabled, _toolTip);
            }
            else
            {
                Debug($"Create enabled scale line element '{Name}' in {themeProvider.Name} theme!");
                var imageSource = themeProvider.GetImageSource($"{_imageName}.png");
                return CreateGalleryItem(imageSource, themeProvider.Enabled, _toolTip);
            }

        }

        private ScaleLineGalleryItem CreateGalleryItem(ImageSource image, SolidColorBrush color, string toolTip)
        {
            // Name fills two arguments, so renaming the field also changes the element name the
            // item carries and the name checked in the layout view.
            return new ScaleLineGalleryItem(Name, color, Name, image, toolTip);
        }
    }
}

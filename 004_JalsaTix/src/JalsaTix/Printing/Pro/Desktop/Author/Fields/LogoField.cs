/*
 * Builds the gallery item for a logo placeholder with a size and an icon. The size comes from the
 * constructor. When it is Size.Empty, it is read from the layout view on the first
 * CreateGalleryItem call and kept after that. Whether the braced placeholder is present in the
 * view picks the disabled or the enabled icon and brush.
 */
using System.Windows;
using System.Windows.Media;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal class LogoField : AuthorField<LogoGalleryItem>
    {
        private readonly string _imageName;
        private readonly string _placeholder;

        /// <summary>
        /// Not readonly because CreateGalleryItem fills it in when it starts as Size.Empty, and
        /// later calls reuse the stored size.
        /// </summary>
        private Size _dimension;

        public LogoField(string name, string imageName, string placeholder, INotificationService notificationService) :
            this(name, imageName, placeholder, Size.Empty, notificationService)
        {
        }

        public LogoField(string name, string imageName, string placeholder, Size dimension, INotificationService notificationService) :
            base(name, notificationService)
        {
            _imageName = imageName;
            _placeholder = "{" + placeholder + "}";
            _dimension = dimension;
        }

        public override LogoGalleryItem CreateGalleryItem(IThemeProvider themeProvider, IBraleMexLayoutView view)
        {
            // IsEmpty is true only for Size.Empty, not for a zero size, so an explicit 0 by 0
            // dimension is kept and never requested from the view.
            if (_dimension.IsEmpty)
            {
                _dimension = RequestDimension(view);
            }

            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, _placeholder))
            {
                Debug($"Create disabled logo element '{_placeholder}' in {themeProvider.Name} theme!");
                // Icon files follow one naming rule: "<imageName>.png" when enabled and
                // "<imageName> Disabled.png" when disabled.
                var imageSource = themeProvider.GetImageSource($"{_imageName} Disabled.png");
                return CreateGalleryItem(imageSource, themeProvider.Disabled);
            }
            else
            {
                Debug($"Create enabled logo element '{_placeholder}' in {themeProvider.Name} theme!");
                var imageSource = themeProvider.GetImageSource($"{_imageName}.png");
                return CreateGalleryItem(imageSource, themeProvider.Enabled);
            }

        }

        protected virtual Size RequestDimension(IBraleMexLayoutView view)
        {
            Size dimension = Size.Empty;
            // The view's millimetre size is read inside QueuedTask.Run, and Wait blocks the caller
            // until that task ends. This guarantees the closure has assigned dimension before it
            // is returned. The method is virtual, so a subclass can supply the size another way.
            QueuedTask.Run(() =>
            {
                dimension = new Size(view.WidthInMilimeter, view.HeightInMilimeter);
            }).Wait();
            return dimension;
        }

        private LogoGalleryItem CreateGalleryItem(ImageSource image, SolidColorBrush color)
        {
            return new LogoGalleryItem(_placeholder, color, _dimension.Width, _dimension.Height, Name, image, $"Create a logo element for the {Name}.");
        }
    }
}

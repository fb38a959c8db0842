/*
 * Builds the gallery item for one attribute table frame. The item's name is the layout element
 * name, and its text and tooltip use the field's display name. The theme's disabled brush is
 * chosen when that element already exists, and the enabled brush otherwise.
 */
using System;
using System.Windows.Media;
using Ixvetia.Shared.NotificationService;
using ArcGIS.Desktop.Layouts;
using System.Windows.Media.Imaging;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal class AttributeTableField : AuthorField<AttributeTableGalleryItem>
    {
        #region fields

        private readonly string _tableFrameName;

        #endregion

        #region ctor

        public AttributeTableField(string name, string tableFrameName, INotificationService notificationService)
            : base(name, notificationService)
        {
            _tableFrameName = tableFrameName;
        }

        #endregion

        #region overwritten methods

        public override AttributeTableGalleryItem CreateGalleryItem(IThemeProvider themeProvider, IBraleMexLayoutView view)
        {
            // An existing element still produces an item, but it is drawn with the disabled brush;
            // the icon is the same in both branches.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, _tableFrameName))
            {
                Debug("Create disabled table frame element '" + _tableFrameName + "' in " + themeProvider.Name + " theme!");
                var imageDisabled = new BitmapImage(new Uri("pack://application:,,,/ArcGIS.Desktop.Resources;component/Images/TableOpen32.png", UriKind.RelativeOrAbsolute));
                return CreateGalleryItem(imageDisabled, themeProvider.Disabled);
            }

            Debug("Create enabled table frame element '" + _tableFrameName + "' in " + themeProvider.Name + " theme!");

            var image = new BitmapImage(new Uri("pack://application:,,,/ArcGIS.Desktop.Resources;component/Images/TableOpen32.png", UriKind.RelativeOrAbsolute));
            return CreateGalleryItem(image, themeProvider.Enabled);
        }


        #endregion

        #region private methods

        /// <summary>
        /// Both branches call this, so only the brush differs; no group argument is passed.
        /// </summary>
        private AttributeTableGalleryItem CreateGalleryItem(ImageSource image, SolidColorBrush color)
        {
            return new AttributeTableGalleryItem(_tableFrameName, color, Name, image, "Create a table frame element for the " + Name + ".");
        }

        #endregion
    }
}

/*
 * Builds the gallery item for a text field made of a caption placeholder and a value placeholder.
 * CreateGalleryItem checks the layout view for either placeholder. If one is already there, the
 * item gets the theme's Disabled brush, otherwise the Enabled brush. Both paths write a debug
 * message first and then share one constructor call.
 */
using System.Windows.Media;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal class FunctionField : AuthorField<FunctionFieldGalleryItem>
    {
        private readonly string _valuePlaceholder;
        private readonly string _captionPlaceholder;

        public FunctionField(string name, string captionPlaceholder, string valuePlaceholder, INotificationService notificationService) :
            base(name, notificationService)
        {
            // The doubled braces in the interpolated strings produce literal braces, so a caption
            // placeholder of "Title" becomes "{Title}". That braced form is the name checked
            // against the layout view.
            _captionPlaceholder = $"{{{captionPlaceholder}}}";
            _valuePlaceholder = $"{{{valuePlaceholder}}}";
        }

        public override FunctionFieldGalleryItem CreateGalleryItem(IThemeProvider themeProvider, IBraleMexLayoutView view)
        {
            // Either placeholder being present is enough for the disabled brush, so a field with
            // only its caption already in the template is still disabled.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, _captionPlaceholder, _valuePlaceholder))
            {
                return CreateDisabledFunctionFieldGalleryItem(themeProvider);
            }
            else
            {
                return CreateEnabledFunctionFieldGalleryItem(themeProvider);
            }
        }

        private FunctionFieldGalleryItem CreateEnabledFunctionFieldGalleryItem(IThemeProvider themeProvider)
        {
            ShowCreationNotifyMessage(Name, "enabled", themeProvider.Name);
            return CreateFunctionFieldGalleryItem(themeProvider.Enabled);
        }

        private FunctionFieldGalleryItem CreateDisabledFunctionFieldGalleryItem(IThemeProvider themeProvider)
        {
            ShowCreationNotifyMessage(Name, "disabled", themeProvider.Name);
            return CreateFunctionFieldGalleryItem(themeProvider.Disabled);
        }

        /// <summary>
        /// The enabled parameter carries the state word, "enabled" or "disabled", which is inserted
        /// into the message.
        /// </summary>
        private void ShowCreationNotifyMessage(string name, string enabled, string themeName)
        {
            Debug($"Create {enabled} function field element '{name}' in {themeName} theme!");
        }

        private FunctionFieldGalleryItem CreateFunctionFieldGalleryItem(Brush color)
        {
            return new FunctionFieldGalleryItem(
                _captionPlaceholder, _valuePlaceholder,
                color, Name,
                null, $"Create a text element for {Name}.");
        }
    }
}

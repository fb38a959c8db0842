/*
 * Base for layout field gallery entries. Each subclass builds a gallery item from a theme and a
 * layout view. Subclasses share the check for template elements that already exist and send debug
 * text to the notification service.
 */
using System.Linq;
using Ixvetia.Shared.NotificationService;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;

namespace JalsaTix.Printing.Pro.Desktop.Author.Fields
{
    internal abstract class AuthorField<TItem> where TItem : AuthorGalleryItem
    {
        private readonly INotificationService _notificationService;

        protected AuthorField(string name, INotificationService notificationService)
        {
            _notificationService = notificationService;
            Name = name;
        }

        public string Name { get; }

        public abstract TItem CreateGalleryItem(IThemeProvider themeProvider, IBraleMexLayoutView view);

        protected bool AtLeastOneLayoutElementAlreadyExistsInTemplate(IBraleMexLayoutView view, params string[] fieldNames)
        {
            // Returns true as soon as any of the given names exists in the view, and false when no
            // names are passed. Only a result equal to true counts as a match.
            return fieldNames.Any(fieldName => view.DoesElementAlreadyExists(fieldName) == true);
        }

        protected void Debug(string message)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Debug, message);
        }
    }
}

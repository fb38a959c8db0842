/*
 * Base for ArcGIS Pro ribbon galleries that rebuild their entries each time the drop-down opens
 * and turn a clicked entry into layout elements. On opening, the gallery is emptied. Every field
 * from the subclass's GetFields then builds an item against a fresh view of the active layout, so
 * items can reflect what the layout already holds. On click, the item is cast to the subclass's
 * item type and passed to CreateElementOnLayout inside QueuedTask.Run. All progress and failures
 * go through the injected notification service, and a dark or default theme provider is chosen
 * once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Layouts;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.Shared.NotificationService;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    /// <summary>
    /// TItem fixes which item type the click handler accepts; an item of any other type is ignored
    /// with a warning.
    /// </summary>
    internal abstract class AuthorGallery<TItem> : Gallery where TItem : AuthorGalleryItem
    {
        private readonly INotificationService _notificationService;

        protected abstract IEnumerable<AuthorField<TItem>> GetFields();
        protected abstract void CreateElementOnLayout(TItem item, IBraleMexLayoutView view);

        protected AuthorGallery(INotificationService notificationService)
        {
            _notificationService = notificationService;
            // The theme is read only here, so a theme switch after construction keeps the colors
            // picked now for this instance.
            if (FrameworkApplication.ApplicationTheme == ApplicationTheme.Dark)
            {
                ThemeProvider = new ThemeProvider("dark", Colors.White, Colors.DarkGray, Colors.LightGreen, Colors.DarkBlue, PrintingAuthorModule.Current.GM.BuildDarkImage);
            }
            else
            {
                ThemeProvider = new ThemeProvider("default", Colors.Black, Colors.LightGray, Colors.DarkGreen, Colors.LightBlue, PrintingAuthorModule.Current.GM.BuildImage);
            }
            Debug("Colors initialized for " + ThemeProvider.Name + " theme.");
        }

        protected IBraleMexLayoutView CreateLayoutView()
        {
            // Each call wraps whichever layout view is active at that moment, so callers get a
            // current snapshot rather than one cached earlier.
            return new BraleMexLayoutView(LayoutView.Active, _notificationService);
        }

        protected IThemeProvider ThemeProvider { get; }

        public string Name
        {
            get
            {
                // Runtime type name, so a subclass such as FunctionFieldGallery appears as
                // "FunctionFieldGallery" in the debug messages.
                return GetType().Name;
            }
        }

        private void ClearItems()
        {
            // Walks from the end so each RemoveAt leaves the indices still to be visited
            // unchanged.
            for (var i = ItemCollection.Count - 1; i >= 0; i--)
            {
                RemoveAt(i);
            }
        }

        protected override void OnDropDownOpened()
        {
            CreateGalleryItems();
        }

        private void CreateGalleryItems()
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Debug, "Start filling " + Name + "!");
            try
            {
                ClearItems();
                var layoutView = CreateLayoutView();

                var fields = GetFields();
                foreach (var field in fields)
                {
                    // Each field gets its own try, so a failing field is reported by name and the
                    // remaining fields are still added; a null item just leaves that field out.
                    try
                    {
                        var createdItem = field.CreateGalleryItem(ThemeProvider, layoutView);
                        if(createdItem == null) continue;

                        Add(createdItem);
                    }
                    catch (Exception e)
                    {
                        _notificationService.ShowNotificationByMessage(NotificationType.Error, "Unable to create gallery item " + field.Name + ": " + e.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-field loop, such as clearing, creating the
                // view or enumerating the fields; items added before the failure stay in the
                // gallery.
                _notificationService.ShowNotificationByMessage(NotificationType.Error, "Common error occurred: " + ex.Message);
            }
            _notificationService.ShowNotificationByMessage(NotificationType.Debug, "Finish filling " + Name + "!");
        }

        protected override void OnClick(GalleryItem item)
        {
            ClearSelection(); // otherwise selected item has another brush than the normal one.
            CreateLayoutElementAsynchron(item);
            base.OnClick(item);
        }

        private void CreateLayoutElementAsynchron(GalleryItem item)
        {
            Debug("Start creation of a layout element " + item.Caption + "!");

            // The work is queued, not awaited, so the finish message below is logged once it is
            // queued, possibly before the element exists.
            QueuedTask.Run(() =>
            {
                var galItem = item as TItem;
                if (galItem == null)
                {
                    Warning("Called with an unknown gallery item type: " + item.GetType().Name + "! It will be ignored!");
                    return;
                }

                Debug("Found correct gallery item!");
                CreateElementOnLayout(galItem, CreateLayoutView());
            });

            Debug("Finished creation of a layout element: " + item.Caption + "!");
        }

        protected bool AtLeastOneLayoutElementAlreadyExistsInTemplate(IBraleMexLayoutView view, params string[] fieldNames)
        {
            // Any stops at the first name the view reports as present; only a result equal to true
            // counts, and an empty name list gives false.
            return fieldNames.Any(fieldName => view.DoesElementAlreadyExists(fieldName) == true);
        }

        protected void SetElementName(GraphicElement element, string name)
        {
            // A null name becomes an empty string before it reaches the element.
            element.SetName(name ?? "");
        }

        protected void Error(string message)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Error, message);
        }

        protected void Debug(string message)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Debug, message);
        }

        protected void Warning(string message)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Warning, message);
        }
    }
}

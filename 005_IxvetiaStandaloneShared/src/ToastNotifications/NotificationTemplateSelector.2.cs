/*
 * Picks the data template for toast items: Notification objects get the template found under
 * ToastNotificationArea.NotificationTemplateKey in the container's resources, and other items fall
 * back to the base selector. The lookup runs on first use and is cached; a null container leaves
 * it uncached for the next call.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class NotificationTemplateSelector : DataTemplateSelector
    {
        private DataTemplate notificationTemplate;

        private void FindTemplate (FrameworkElement container)
        {
            if (container == null)
                return;

            notificationTemplate = container.FindResource (ToastNotificationArea.NotificationTemplateKey) as DataTemplate;
        }

        public override DataTemplate SelectTemplate (object item, DependencyObject container)
        {
            if (notificationTemplate == null)
                FindTemplate((FrameworkElement)container);

            if (item is Ixvetia.Shared.NotificationService.Notification)
                return notificationTemplate;

            return base.SelectTemplate (item, container);
        }
    }
}

/*
 * Picks item templates: Notification items get the template stored under the resource key
 * NotificationDataTemplate, and other items fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
	/// <summary>
	/// Wählt abhängig vom übergebenen Item das passende Template aus
	/// </summary>
	public class NotificationTemplateSelector : DataTemplateSelector
	{
		private DataTemplate _notificationDataTemplate;

		private void LoadDataTemplates(FrameworkElement container)
		{
			_notificationDataTemplate = container?.FindResource("NotificationDataTemplate") as DataTemplate;
		}

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Looked up lazily from the container's resources and cached; a failed lookup leaves
			// it null, so the lookup is retried on the next call.
			if (_notificationDataTemplate == null)
			{
				LoadDataTemplates((FrameworkElement) container);
			}
			if (item is Notification)
			{
				return _notificationDataTemplate;
			}
			return base.SelectTemplate(item, container);
		}
	}
}

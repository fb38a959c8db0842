/*
 * Notification service contract with three ways to raise a notification, by message key, by plain
 * message or by exception, each taking optional log-only and debug flags. Raised items collect in
 * an observable collection, and a chosen list can be exported to a path or copied to the
 * clipboard. Two events report selection and addition through the same int-id delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixvetia.Shared.NotificationService
{
	/// <summary>
	/// Both service events use this delegate, so handlers receive only the notification's integer
	/// id, not the notification itself.
	/// </summary>
	public delegate void SelectedNotificationHandler(int id);

	public interface INotificationService
	{
		event SelectedNotificationHandler NotificationSelected;
		event SelectedNotificationHandler NotificationAdded;

		void ShowNotificationByMessageKey(NotificationType type, string messageKey, bool onlyLog = false, bool isDebugMode = false, Exception exception = null);
		void ShowNotificationByMessage(NotificationType type, string message, bool onlyLog = false, bool isDebugMode = false, Exception exception = null);
		void ShowNotificationByException(NotificationType type, Exception exception, bool onlyLog = false, bool isDebugMode = false);
		ObservableCollection<INotification> Notifications { get; }
		void ExportNotifications(string path, List<INotification> notifications);
		void CopyNotificationsToClipboard(List<INotification> notifications);
	}

	/// <summary>
	/// Five severities; Error is declared first and so is the zero default.
	/// </summary>
	public enum NotificationType
	{
		Error,
		Success,
		Info,
		Warning,
		Debug
	}
}

/*
 * Turns a message key, a message or an exception into one log entry and, through the subclass's
 * Notify, a recorded notification; export and clipboard copy both reuse each notification's
 * CsvText. All three Show methods funnel into ShowNotificationByMessage, so logging always happens
 * before the debug filter and before Notify. Subclasses raise the two events through the protected
 * Invoke methods, because an event can only be raised by its declaring class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Ixvetia.Shared.NotificationService.Services;

namespace Ixvetia.Shared.NotificationService
{
	/// <summary>
	/// Logs every notification and hands it to Notify, which records it and shows it when
	/// isShowWindow is set (not for onlyLog). Debug notifications are only logged unless
	/// isDebugMode is set.
	/// </summary>
	public abstract class NotificationServiceBase : INotificationService
	{
		/// <summary>
		/// Either service may be null: message keys then pass through unlocalised, and nothing is
		/// logged.
		/// </summary>
		private readonly IGlobalisationService _globalisationService;
		private readonly ILoggerService _loggerService;

		protected NotificationServiceBase(IGlobalisationService globalisationService, ILoggerService loggerService)
		{
			_globalisationService = globalisationService;
			_loggerService = loggerService;
		}

		public event SelectedNotificationHandler NotificationSelected;

		public event SelectedNotificationHandler NotificationAdded;

		public ObservableCollection<INotification> Notifications { get; } = new ObservableCollection<INotification>();

		protected abstract void Notify(NotificationType type, string title, string text, bool isShowWindow);

		public void ShowNotificationByMessageKey(NotificationType type, string messageKey, bool onlyLog = false, bool isDebugMode = false, Exception exception = null)
		{
			string message = _globalisationService != null ? _globalisationService.LocaliseString(messageKey) : messageKey;
			ShowNotificationByMessage(type, message, onlyLog, isDebugMode, exception);
		}

		public void ShowNotificationByMessage(NotificationType type, string message, bool onlyLog = false, bool isDebugMode = false, Exception exception = null)
		{
			// The log gets the exception's full text, but only the message itself reaches Notify,
			// so the notification shows no stack trace.
			Log(type, exception == null ? message : message + Environment.NewLine + exception);
			if (type == NotificationType.Debug && !isDebugMode)
			{
				return;
			}
			// The type name serves as the title; onlyLog still calls Notify, just with
			// isShowWindow false.
			Notify(type, type.ToString(), message, !onlyLog);
		}

		public void ShowNotificationByException(NotificationType type, Exception exception, bool onlyLog = false, bool isDebugMode = false)
		{
			// A null exception gives a null message, which is logged and passed on as it is.
			ShowNotificationByMessage(type, exception?.Message, onlyLog, isDebugMode, exception);
		}

		/// <summary>
		/// Writes one CSV line per notification (UTF-8).
		/// </summary>
		public void ExportNotifications(string path, List<INotification> notifications)
		{
			// No header line is written, and an existing file is overwritten.
			File.WriteAllLines(path, notifications.Select(n => n.CsvText), Encoding.UTF8);
		}

		public void CopyNotificationsToClipboard(List<INotification> notifications)
		{
			// Lines are joined without a trailing newline.
			System.Windows.Clipboard.SetText(string.Join(Environment.NewLine, notifications.Select(n => n.CsvText)));
		}

		protected void InvokeNotificationAdded(int id)
		{
			NotificationAdded?.Invoke(id);
		}

		protected void InvokeNotificationSelected(int id)
		{
			NotificationSelected?.Invoke(id);
		}

		private void Log(NotificationType type, string text)
		{
			if (_loggerService == null)
			{
				return;
			}
			// Any type other than Error, Warning and Debug is logged as Info.
			switch (type)
			{
				case NotificationType.Error:
					_loggerService.Error(text);
					break;
				case NotificationType.Warning:
					_loggerService.Warn(text);
					break;
				case NotificationType.Debug:
					_loggerService.Debug(text);
					break;
				default:
					_loggerService.Info(text);
					break;
			}
		}
	}
}

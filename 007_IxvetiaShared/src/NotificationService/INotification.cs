/*
 * Notification record with an id, message, type, creation time and a read-only CSV text.
 */
using System;

namespace Ixvetia.Shared.NotificationService
{
	public interface INotification
	{
		int ID { get; set; }
		string Message { get; set; }
		NotificationType Type { get; set; }
		DateTime Created { get; set; }
		string CsvText { get; }
	}
}

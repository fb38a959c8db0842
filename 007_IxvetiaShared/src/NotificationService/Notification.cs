using System;
using System.Threading;

namespace Ixvetia.Shared.NotificationService
{
	/// <summary>
	/// One notification shown to the user; ids count up within the process.
	/// </summary>
	public class Notification : INotification
	{
		private static int _lastId;

		public Notification(NotificationType type, string title, string message, bool isRead)
		{
			ID = Interlocked.Increment(ref _lastId);
			Type = type;
			Title = title;
			Message = message;
			Created = DateTime.Now;
		}

		public int ID { get; set; }

		public string Title { get; set; }

		public string Message { get; set; }

		public NotificationType Type { get; set; }

		public DateTime Created { get; set; }

		/// <summary>
		/// One CSV line: time, type and message; quotes in the message are doubled.
		/// </summary>
		public string CsvText
		{
			get { return $"{Created:yyyy-MM-dd HH:mm:ss};{Type};\"{(Message ?? string.Empty).Replace("\"", "\"\"")}\""; }
		}
	}
}

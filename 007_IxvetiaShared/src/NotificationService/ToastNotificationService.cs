using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Ixvetia.Shared.NotificationService.Services;

namespace Ixvetia.Shared.NotificationService
{
	/// <summary>
	/// Records notifications and, when isShowToast is set, shows each shown notification as a
	/// small window at the lower right of the screen that closes by itself (errors and warnings
	/// after 10 seconds, others after 20). All list and window work is handed to the dispatcher
	/// action; a no-op action (no WPF application) drops it, the log entry is still written.
	/// Message keys are localised by the globalisation service.
	/// </summary>
	public class ToastNotificationService : NotificationServiceBase
	{
		private readonly string _title;
		private readonly bool _isShowToast;
		private readonly Action<Action> _dispatcher;

		public ToastNotificationService(string title, IGlobalisationService globalisationService, ILoggerService loggerService, bool isShowToast, Func<string, string> textFunction, Action<Action> dispatcher)
			: base(globalisationService, loggerService)
		{
			_title = title;
			_isShowToast = isShowToast;
			_dispatcher = dispatcher;
		}

		protected override void Notify(NotificationType type, string title, string text, bool isShowWindow)
		{
			var notification = new Notification(type, title, text, false);
			_dispatcher?.Invoke(() =>
			{
				Notifications.Insert(0, notification);
				if (isShowWindow && _isShowToast)
				{
					ShowToast(notification);
				}
				InvokeNotificationAdded(notification.ID);
			});
		}

		private void ShowToast(Notification notification)
		{
			var window = new Window
			{
				Title = _title,
				Width = 360,
				SizeToContent = SizeToContent.Height,
				WindowStyle = WindowStyle.ToolWindow,
				ShowInTaskbar = false,
				Topmost = true,
				ShowActivated = false,
				Content = new TextBlock
				{
					Text = notification.Type + ": " + notification.Message,
					TextWrapping = TextWrapping.Wrap,
					Margin = new Thickness(10),
					Foreground = notification.Type == NotificationType.Error ? Brushes.DarkRed : Brushes.Black
				}
			};
			window.MouseLeftButtonUp += (s, e) => { window.Close(); InvokeNotificationSelected(notification.ID); };
			window.Loaded += (s, e) =>
			{
				window.Left = SystemParameters.WorkArea.Right - window.ActualWidth - 10;
				window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight - 10;
			};
			var timer = new DispatcherTimer
			{
				Interval = TimeSpan.FromSeconds(notification.Type == NotificationType.Error || notification.Type == NotificationType.Warning ? 10 : 20)
			};
			timer.Tick += (s, e) => { timer.Stop(); window.Close(); };
			window.Show();
			timer.Start();
		}
	}
}

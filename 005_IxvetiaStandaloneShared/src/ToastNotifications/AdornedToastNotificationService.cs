/*
 * Records each notification newest-first in the Notifications list on the UI thread and can also
 * pop it up as a timed toast through the injected ToastNotificationManager. A right click on that
 * toast is reported back to the base as a selection of the notification's ID.
 */
using System;
using System.Windows.Input;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.NotificationService.Services;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class AdornedToastNotificationService : NotificationServiceBase
    {
        private readonly ToastNotificationManager _notificationManager;

        public AdornedToastNotificationService(IGlobalisationService globalisationService, ILoggerService loggerService, ToastNotificationManager notificationManager) : base(globalisationService, loggerService)
        {
            _notificationManager = notificationManager;
        }


        protected override void Notify(NotificationType type, string title, string text, bool isShowWindow)
        {
            var notification = new Notification(type, title, text, false);

            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                Notifications.Insert(0, notification);

                if (isShowWindow == true)
                {
                    _notificationManager.Show(notification,
                        TimeSpan.FromSeconds(type == NotificationType.Error || type == NotificationType.Warning ? 10 : 20), "notificationAdorner",
                        onClick: button => NotificationSelected(notification.ID, button));
                }
                InvokeNotificationAdded(notification.ID);
            });
        }

        private void NotificationSelected(int notificationId, MouseButton mouseButton)
        {
            // Only a right click counts as a selection; clicks with any other button are ignored.
            if (mouseButton == MouseButton.Right)
            {
                InvokeNotificationSelected(notificationId);
            }
        }
    }
}

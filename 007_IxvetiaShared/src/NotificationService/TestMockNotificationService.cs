using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixvetia.Shared.NotificationService
{
    /// <summary>
    /// This mock of notification service helps to get result of notification pane message in unit tests.
    /// </summary>
    public class TestMockNotificationService : INotificationService
    {
        /// <summary>
        /// Records the exception message instead of showing it on the notification pane.
        /// </summary>
        public void ShowNotificationByException(NotificationType type, Exception exception, bool onlyLog, bool isDebugMode = false)
        {
            // Only the exception's message text is recorded, so tests match on that text; a null
            // exception throws here.
            this.Messages.Add(exception.Message);
        }

        /// <summary>
        /// Records the message key instead of showing it on the notification pane.
        /// </summary>
        public void ShowNotificationByMessageKey(NotificationType type, string messageKey, bool onlyLog, bool isDebugMode = false, Exception exception = null)
        {
            // The key is recorded as given, not resolved to text, so tests must check for the key
            // itself.
            this.Messages.Add(messageKey);
        }

        /// <summary>
        /// Records the message instead of showing it on the notification pane.
        /// </summary>
        public void ShowNotificationByMessage(NotificationType type, string message, bool onlyLog, bool isDebugMode = false, Exception exception = null)
        {
            this.Messages.Add(message);
        }

        /// <summary>
        /// Call between tests so messages from one test do not satisfy checks in the next.
        /// </summary>
        public void ClearTestNotificationMessages()
        {
            this.Messages.Clear();
        }

        /// <summary>
        /// Matching is exact and case-sensitive; duplicates are kept, so this only says a message
        /// appeared at least once.
        /// </summary>
        public bool ContainsMessage(string message)
        {
            return this.Messages.Contains(message);
        }

        public bool IsMessagesEmpty
        {
            get
            {
                return this.Messages.Count <= 0;
            }
        }

        public void ExportNotifications(string path, List<INotification> notifications)
        {
            //do nothing
        }

        public void CopyNotificationsToClipboard(List<INotification> notifications)
        {
        }

        public event SelectedNotificationHandler NotificationSelected;
        /// <summary>
        /// Each read returns a new empty collection, so items added to it are not kept and nothing
        /// is ever listed here.
        /// </summary>
        public ObservableCollection<INotification> Notifications { get => new ObservableCollection<INotification>();}
        public event SelectedNotificationHandler NotificationAdded;
        List<string> Messages = new List<string>();
    }
}

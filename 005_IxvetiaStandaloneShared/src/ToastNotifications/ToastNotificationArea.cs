using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    /// <summary>
    /// Area that shows toast notifications (as <see cref="NotificationItem"/>s) stacked in its
    /// corner. It registers itself with the <see cref="ToastNotificationManager"/>,
    /// which finds it by Name; its look comes from Themes/Generic.xaml.
    /// </summary>
    public class ToastNotificationArea : System.Windows.Controls.Control
    {
        /// <summary>
        /// Resource key of the data template for Notification items (see NotificationTemplateSelector).
        /// </summary>
        public static readonly string NotificationTemplateKey = "NotificationDataTemplate";

        private Panel _items;

        static ToastNotificationArea()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToastNotificationArea),
                new FrameworkPropertyMetadata(typeof(ToastNotificationArea)));
        }

        public ToastNotificationArea()
        {
            ToastNotificationManager.RegisterToastNotificationArea(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _items = GetTemplateChild("PART_Items") as Panel;
        }

        /// <summary>
        /// Shows the notification until the duration has passed (null: until clicked or closed).
        /// A click calls onClick with the mouse button and, with closeOnClick, closes the item;
        /// onClose runs once the item is gone.
        /// </summary>
        public void Show(object notification, TimeSpan? duration, Action<MouseButton> onClick, Action onClose, bool closeOnClick)
        {
            if (_items == null)
            {
                ApplyTemplate();
            }
            if (_items == null)
            {
                return;
            }

            var item = new NotificationItem(notification);
            item.MouseUp += (sender, args) =>
            {
                onClick?.Invoke(args.ChangedButton);
                if (closeOnClick)
                {
                    item.Close();
                }
            };
            item.NotificationClosed += (sender, args) =>
            {
                _items.Children.Remove(item);
                onClose?.Invoke();
            };
            _items.Children.Add(item);

            if (duration.HasValue)
            {
                var timer = new DispatcherTimer { Interval = duration.Value };
                timer.Tick += (sender, args) =>
                {
                    timer.Stop();
                    item.Close();
                };
                timer.Start();
            }
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    /// <summary>
    ///     Represents the actual notification shown in <see cref="ToastNotificationArea" />.
    ///     <para>Inherits from <see cref="ContentControl" /> so can hold any content you like.</para>
    /// </summary>
    public class NotificationItem : ContentControl
    {
        /// <summary>
        ///     tells whether this NotificationItem already invoked the NotificationCloseInvoked event, e.g to
        ///     close itself with regular animation
        /// </summary>
        private bool _isClosing = false;

        public bool IsClosing
        {
            get => _isClosing;
            set => _isClosing = value;
        }

        public static readonly RoutedEvent NotificationCloseInvokedEvent = EventManager.RegisterRoutedEvent("NotificationCloseInvoked",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NotificationItem));

        /// <summary>
        ///     Gets fired when the end of the closing animation is reached.
        /// </summary>
        /// <remarks>
        ///     If you need a method called directly when the user clicks the close button, you can use the
        ///     <see
        ///         cref="NotificationCloseInvoked" />
        ///     event.
        /// </remarks>
        public static readonly RoutedEvent NotificationClosedEvent = EventManager.RegisterRoutedEvent("NotificationClosed", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(NotificationItem));

        private TimeSpan _animDuration = TimeSpan.Zero;

        /// <summary>
        ///     Creates a new instance of <see cref="NotificationItem" />
        /// </summary>
        /// <param name="content">The content to be wrapped by this <see cref="NotificationItem" />.</param>
        public NotificationItem(object content)
        {
            Content = content;
        }

        static NotificationItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NotificationItem),
                new FrameworkPropertyMetadata(typeof(NotificationItem)));
        }



        public event RoutedEventHandler NotificationCloseInvoked
        {
            add => AddHandler(NotificationCloseInvokedEvent, value);
            remove => RemoveHandler(NotificationCloseInvokedEvent, value);
        }

        public event RoutedEventHandler NotificationClosed
        {
            add => AddHandler(NotificationClosedEvent, value);
            remove => RemoveHandler(NotificationClosedEvent, value);
        }

        /// <summary>
        /// Works out how long the close animation runs from the template's EventTrigger on
        /// NotificationCloseInvoked. With no trigger the duration stays zero.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var eventTrigger = Template.Triggers.OfType<EventTrigger>().FirstOrDefault(b => b.RoutedEvent == NotificationCloseInvokedEvent);

            var storyboards = eventTrigger?.Actions.OfType<BeginStoryboard>().Select(b => b.Storyboard);
            // For each storyboard, the duration is the smaller of its own Duration plus BeginTime
            // and the latest end among its children. The longest across storyboards is used.
            // Example: a child of 300 ms starting at 100 ms gives 400 ms.
            _animDuration = new TimeSpan(storyboards?.Max(b => Math.Min(
                (b.Duration.HasTimeSpan
                    ? b.Duration.TimeSpan + (b.BeginTime ?? TimeSpan.Zero)
                    : TimeSpan.MaxValue).Ticks, b.Children.Max(t => t.Duration.TimeSpan + (t.BeginTime ?? TimeSpan.Zero)).Ticks)) ?? 0);
        }

        /// <summary>
        /// Raises NotificationCloseInvoked to start the animation. It then waits the computed
        /// duration before raising NotificationClosed.
        /// </summary>
        public async void Close()
        {
            // Repeated calls after the first do nothing, so each event fires at most once per
            // item.
            if (_isClosing == true) { return; }

            RaiseEvent(new RoutedEventArgs(NotificationCloseInvokedEvent));
            _isClosing = true;
            await Task.Delay(_animDuration);
            RaiseEvent(new RoutedEventArgs(NotificationClosedEvent));
        }
    }
}

/*
 * Hosts one ToastNotificationArea as the only visual child of an adorner, so the area is drawn
 * over the adorned element. The area is measured with the full constraint and arranged to cover
 * the adorner's whole final size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class ToastNotificationAdorner : Adorner
    {
        private VisualCollection _visualChildren;
        private ToastNotificationArea _notificationArea;

        public ToastNotificationArea NotificationArea => _notificationArea;

        public ToastNotificationAdorner(UIElement adornedElement, ToastNotificationArea notificationArea) : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);

            _notificationArea = notificationArea;
            _visualChildren.Add(notificationArea);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this._notificationArea.Measure(constraint);

            // Returning the constraint rather than the area's desired size makes the adorner claim
            // all the space it is offered.
            return constraint;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this._notificationArea.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));

            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override int VisualChildrenCount => _visualChildren.Count;
    }
}

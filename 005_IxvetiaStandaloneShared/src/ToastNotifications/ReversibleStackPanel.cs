/*
 * StackPanel whose arrange pass can place children in the reverse of their collection order, while
 * measuring is left to StackPanel. Each child gets its desired size along the stacking axis and at
 * least the panel's full size across it. Children are placed one after another at a running
 * offset.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class ReversibleStackPanel : StackPanel
    {
        public static readonly DependencyProperty IsReverseOrderProperty =
            DependencyProperty.Register("IsReverseOrder", typeof(bool), typeof(ReversibleStackPanel), new PropertyMetadata(false));

        public bool IsReverseOrder
        {
            get => (bool) GetValue(IsReverseOrderProperty);
            set => SetValue(IsReverseOrderProperty, value);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Size retVal;

            double offset = 0;
            double otherOffset = 0;

            bool isHorizontal = Orientation == Orientation.Horizontal;

            // Reversing changes placement only: with children A, B and C and IsReverseOrder set, C
            // goes at offset 0, then B, then A.
            var reversible = IsReverseOrder ? InternalChildren.Cast<UIElement>().Reverse() : InternalChildren.Cast<UIElement>();

            foreach (var uiElement in reversible)
            {
                if (isHorizontal)
                {
                    var size = new Size(uiElement.DesiredSize.Width, Math.Max(arrangeSize.Height, uiElement.DesiredSize.Height));
                    uiElement.Arrange(new Rect(new Point(offset, otherOffset), size));
                    offset += size.Width;
                }
                else
                {
                    var size = new Size(Math.Max(arrangeSize.Width, uiElement.DesiredSize.Width), uiElement.DesiredSize.Height);

                    uiElement.Arrange(new Rect(new Point(offset, otherOffset), size));
                    otherOffset += size.Height;
                }
            }

            // Along the stacking axis the panel reports the sum of the children's extents, so
            // widths 30 and 50 give 80. Across that axis it reports the size it was given.
            if (isHorizontal)
            {
                retVal = new Size(offset, arrangeSize.Height);
            }
            else
            {
                retVal = new Size(arrangeSize.Width, otherOffset);
            }

            return retVal;
        }
    }
}

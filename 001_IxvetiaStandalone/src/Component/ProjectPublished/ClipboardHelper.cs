using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ixvetia.Standalone.Component.ProjectPublished
{
    /// <summary>
    /// Puts a picture of a shown element on the clipboard.
    /// </summary>
    public static class ClipboardHelper
    {
        /// <summary>
        /// Draws the element at 96 DPI in its layout size (as the PNG export does) and copies the
        /// bitmap to the clipboard.
        /// </summary>
        public static void CopyUIElementToClipboard(FrameworkElement element)
        {
            var width = (int)Math.Round(element.ActualWidth);
            var height = (int)Math.Round(element.ActualHeight);
            var renderTargetBitmap = new RenderTargetBitmap(width, height, 96d, 96d, PixelFormats.Default);
            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(new VisualBrush(element), null, new Rect(new Point(), new Size(element.ActualWidth, element.ActualHeight)));
            }
            renderTargetBitmap.Render(drawingVisual);
            Clipboard.SetImage(renderTargetBitmap);
        }
    }
}

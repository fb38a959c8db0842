using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ixvetia.Shared.Helper
{
    /// <summary>
    /// WPF window helpers: busy cursor, showing, hiding and centring windows, visual tree search.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// The nearest element of type T at or above the source in the visual tree, or null.
        /// </summary>
        public static T VisualUpwardSearch<T>(DependencyObject source) where T : DependencyObject
        {
            while (source != null && !(source is T))
            {
                source = source is Visual || source is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(source)
                    : LogicalTreeHelper.GetParent(source);
            }
            return source as T;
        }

        /// <summary>
        /// Shows the wait cursor over the whole application (busy) or removes it.
        /// </summary>
        public static void SetBusyState(bool busy = true)
        {
            Mouse.OverrideCursor = busy ? Cursors.Wait : null;
        }

        public static bool GetBusyState()
        {
            return Mouse.OverrideCursor == Cursors.Wait;
        }

        /// <summary>
        /// Shows the window (restored when minimised) and brings it to the front.
        /// </summary>
        public static void ActivateWindow(Window window)
        {
            if (window == null)
            {
                return;
            }
            window.Show();
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }

        /// <summary>
        /// Hides the window.
        /// </summary>
        public static void DeActivateWindow(Window window)
        {
            window?.Hide();
        }

        public static void CenterWindowOnScreen(Window window)
        {
            window.Left = (SystemParameters.WorkArea.Width - window.Width) / 2 + SystemParameters.WorkArea.Left;
            window.Top = (SystemParameters.WorkArea.Height - window.Height) / 2 + SystemParameters.WorkArea.Top;
        }

        /// <summary>
        /// True when one of the application's windows is the active window.
        /// </summary>
        public static bool ApplicationIsActivated()
        {
            return Application.Current != null && Application.Current.Windows.OfType<Window>().Any(w => w.IsActive);
        }

        public static ImageSource ToImageSource(this Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// The bitmap as a frozen WPF image (the GDI handle is released again).
        /// </summary>
        public static ImageSource ToImageSource(this Bitmap bitmap)
        {
            IntPtr handle = bitmap.GetHbitmap();
            try
            {
                BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                source.Freeze();
                return source;
            }
            finally
            {
                DeleteObject(handle);
            }
        }

        /// <summary>
        /// The topmost ancestor of the source in the visual tree (the source itself when it has
        /// no parent).
        /// </summary>
        public static DependencyObject VisualUpwardSearchToRoot(this DependencyObject source)
        {
            DependencyObject current = source;
            while (current != null)
            {
                DependencyObject parent = current is Visual || current is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
                if (parent == null)
                {
                    return current;
                }
                current = parent;
            }
            return null;
        }

        /// <summary>
        /// The first descendant of type T in the visual tree, breadth first, or null.
        /// </summary>
        public static T FindVisualDownwardSearchSingleChild<T>(this DependencyObject root) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                DependencyObject current = queue.Dequeue();
                int count = current is Visual || current is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(current) : 0;
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is T found)
                    {
                        return found;
                    }
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        /// <summary>
        /// The first descendant of type T in the logical tree, breadth first, or null.
        /// </summary>
        public static T FindLogicalDownwardSearchSingleChild<T>(this DependencyObject root) where T : DependencyObject
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(queue.Dequeue()))
                {
                    if (child is T found)
                    {
                        return found;
                    }
                    if (child is DependencyObject dependencyObject)
                    {
                        queue.Enqueue(dependencyObject);
                    }
                }
            }
            return null;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}

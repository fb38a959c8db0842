using System.Drawing;
using System.Linq;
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

        public static ImageSource ToImageSource(Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}

/*
 * Ribbon window base that adapts scaling to the display DPI under the two modes DpiHelper reports.
 * On Loaded it divides the target DPI by the DPI WPF renders at and stores the result in the
 * shared Configuration.CurrentDPIScaleFactor. In system-DPI mode it also enlarges the window and
 * applies a layout ScaleTransform. A window hook then tracks WM_DPICHANGED and recomputes the
 * factor. It raises DPIChanged, which invalidates measure. When per-monitor mode is off, tooltips
 * and context menus are scaled by the stored factor as they open.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using log4net;
using Ixvetia.Shared;
using Ixvetia.Shared.DPI;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Standalone.Shared.Window
{
    public class PerMonitorDPIWindow : Infragistics.Windows.Ribbon.XamRibbonWindow
    {
        private readonly ILog _logger = new DefaultLoggerAdapter<PerMonitorDPIWindow>();

        /// <summary>
        /// _newDPI holds the latest target DPI. _oldDPI is the rendering DPI captured at load and
        /// never changes afterwards, so every factor is relative to it.
        /// </summary>
        private double _newDPI;
        private double _oldDPI;
        public event EventHandler DPIChanged;

        public PerMonitorDPIWindow()
        {
            Loaded += PerMonitorDPIWindow_Loaded;

            // Class handlers run for every ToolTip and ContextMenu opened in the application, not
            // only those inside this window.
            EventManager.RegisterClassHandler(typeof(ToolTip), System.Windows.Controls.ToolTip.OpenedEvent, new RoutedEventHandler(ToolTip_Opened));
            EventManager.RegisterClassHandler(typeof(ContextMenu), ContextMenu.OpenedEvent, new RoutedEventHandler(ContextMenu_Opened));

            _logger.Debug(string.Format("Loaded DPI Configuration: {0}", GetCurrentDpiConfiguration()));

            DPIChanged += PerMonitorDPIWindow_DPIChanged;
        }

        private void PerMonitorDPIWindow_DPIChanged(object sender, EventArgs e)
        {
            InvalidateMeasure();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (DpiHelper.IsPerMonitorDPIEnabled)
            {
                return;
            }

            var menu = e.Source as ContextMenu;
            if (menu != null)
            {
                var scale = Configuration.CurrentDPIScaleFactor;
                DpiHelper.ScaleElement(menu, scale, false);
            }
        }

        private void ToolTip_Opened(object sender, RoutedEventArgs e)
        {
            if (DpiHelper.IsPerMonitorDPIEnabled)
            {
                return;
            }

            if (e.Source is ToolTip tip)
            {
                var scale = Configuration.CurrentDPIScaleFactor;
                DpiHelper.ScaleElement(tip, scale, false);
            }
        }

        private void PerMonitorDPIWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // PresentationSource exists only once the window has a handle, which is why this runs
            // on Loaded rather than in the constructor.
            var source = (HwndSource) PresentationSource.FromVisual(this);

            // With neither mode on, no hook is added and the factor is not set here.
            if (DpiHelper.IsSystemDPIEnabled || DpiHelper.IsPerMonitorDPIEnabled)
            {
                source.AddHook(WndProc);
            }

            // M11 is the device scale WPF renders this window at; 1.5 gives an old DPI of 144.
            _oldDPI = 96 * source.CompositionTarget.TransformToDevice.M11;

            if (DpiHelper.IsSystemDPIEnabled)
            {
                _newDPI = DpiHelper.GetSystemDPI();
                // A system DPI of 192 over a rendering DPI of 96 gives a factor of 2.0. That
                // doubles Width and Height and applies a 2x transform.
                Configuration.CurrentDPIScaleFactor = _newDPI / _oldDPI;

                Width *= Configuration.CurrentDPIScaleFactor;
                Height *= Configuration.CurrentDPIScaleFactor;

                ForceScaleMainWindow(Configuration.CurrentDPIScaleFactor);
            }
            else if (DpiHelper.IsPerMonitorDPIEnabled)
            {
                _newDPI = DpiHelper.GetDpiForHwndSource(source);
                Configuration.CurrentDPIScaleFactor = _newDPI / _oldDPI;
            }

            _logger.Debug(string.Format("Loaded DPI Configuration: {0}", GetCurrentDpiConfiguration()));
        }

        private void OnDPIChanged()
        {
            // Moving back to a monitor with the load-time DPI yields exactly 1.0, and
            // ForceScaleMainWindow then clears the transform.
            Configuration.CurrentDPIScaleFactor = _newDPI / _oldDPI;

            if (DpiHelper.IsSystemDPIEnabled)
            {
                ForceScaleMainWindow(Configuration.CurrentDPIScaleFactor);
            }

            // DPIChanged always carries the handler attached in the constructor, so it is not null
            // here.
            DPIChanged(this, EventArgs.Empty);
        }

        private void ForceScaleMainWindow(double scaleFactor)
        {
            // Scales the first visual child through LayoutTransform so that layout is recalculated
            // at the new size. A factor of exactly 1.0 removes the transform.
            var visualChild = GetVisualChild(0);

            if (Configuration.CurrentDPIScaleFactor != 1.0)
            {
                var transform = new ScaleTransform(scaleFactor, scaleFactor);
                visualChild.SetValue(LayoutTransformProperty, transform);
            }
            else
            {
                visualChild.SetValue(LayoutTransformProperty, null);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For WM_DPICHANGED, wParam carries the new DPI and lParam points to the rectangle
            // Windows suggests for the window.
            if (msg == 0x2E0) //WM_DPICHANGED
            {
                var rectangle = (DpiHelper.NativeRect) Marshal.PtrToStructure(lParam, typeof(DpiHelper.NativeRect));

                if (DpiHelper.IsSystemDPIEnabled)
                {
                    // Moves and sizes the window to that rectangle without activating it or
                    // changing its z-order.
                    DpiHelper.SetWindowPos(new WindowInteropHelper(this).Handle, IntPtr.Zero, rectangle.left, rectangle.top,
                        rectangle.right - rectangle.left, rectangle.bottom - rectangle.top,
                        DpiHelper.SetWindowPosFlags.SWP_NOACTIVATE | DpiHelper.SetWindowPosFlags.SWP_NOZORDER | DpiHelper.SetWindowPosFlags.SWP_NOOWNERZORDER);
                }

                var oldDPI = _newDPI;
                // Only the low word is read, so a wParam of 0x00900090 yields 144. OnDPIChanged
                // runs only when this value differs from the previous one.
                _newDPI = LOWORD((uint) wParam.ToInt32());

                if (oldDPI != _newDPI)
                {
                    OnDPIChanged();
                }
            }

            return IntPtr.Zero;
        }

        private static ushort LOWORD(uint value)
        {
            return (ushort) (value & 0xFFFFu);
        }

        /// <summary>
        /// Builds the log text for the active mode. A per-monitor-aware process shows _newDPI,
        /// which is still 0 when the constructor calls this before Loaded.
        /// </summary>
        public string GetCurrentDpiConfiguration()
        {
            var currentWindowsDpi = DpiHelper.GetSystemDPI();
            var stringBuilder = new StringBuilder();
            if (DpiHelper.IsSystemDPIEnabled)
            {
                stringBuilder.AppendFormat("System DPI Aware ({0}x{0})", currentWindowsDpi);
            }
            else if (DpiHelper.IsPerMonitorDPIEnabled)
            {
                switch (DpiHelper.GetPerMonitorDPIAware())
                {
                    case DpiHelper.PROCESS_DPI_AWARENESS.PROCESS_DPI_UNAWARE:
                        stringBuilder.AppendFormat("Not DPI Aware ({0}x{0})", currentWindowsDpi);
                        break;
                    case DpiHelper.PROCESS_DPI_AWARENESS.PROCESS_SYSTEM_DPI_AWARE:
                        stringBuilder.AppendFormat("System DPI Aware ({0}x{0})", currentWindowsDpi);
                        break;
                    case DpiHelper.PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE:
                        {
                            stringBuilder.AppendFormat("Per Monitor DPI Aware (Current: {0}x{0} Windows: {1}x{1})", _newDPI,
                                currentWindowsDpi);
                            break;
                        }
                }
            }
            else
            {
                stringBuilder.AppendFormat("Not DPI Aware ({0}x{0})", currentWindowsDpi);
            }

            return stringBuilder.ToString();
        }
    }
}

/*
 * Wraps Win32 calls that set and query DPI awareness and monitor DPI, and scales WPF elements by a
 * factor. InitDPISettings first tries per-monitor awareness through Shcore, falls back to system
 * awareness through user32, and records the outcome in two static flags. GetSystemDPI and
 * GetDpiForHwndSource return a DPI in which 96 means 100% scaling. ScaleElement appends a
 * ScaleTransform to an element's existing transforms and first unwraps any scale it added earlier,
 * so repeated calls replace the scale instead of multiplying it.
 */
using System.Windows.Interop;

namespace Ixvetia.Shared.DPI
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Media;

    public static class DpiHelper
    {
        #region Methods

        #region Import external methods

        /// <summary>
        /// Mirrors the Win32 MONITOR_DPI_TYPE values; only Effective is passed here.
        /// </summary>
        private enum MonitorDpiType
        {
            Effective = 0,
            Angular = 1,
            Raw = 2,
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(ProcessAccessFlags processAccess, bool bInheritHandle, int processId);

        /// <summary>
        /// Shcore.dll may be absent on older Windows versions, so these calls can throw instead of
        /// returning an HRESULT.
        /// </summary>
        [DllImport("Shcore.dll")]
        private static extern int GetProcessDpiAwareness(IntPtr hprocess, out PROCESS_DPI_AWARENESS value);


        [DllImport("Shcore.dll")]
        private static extern int SetProcessDpiAwareness(PROCESS_DPI_AWARENESS value);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentProcessId();

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ReleaseDC(IntPtr hWnd, IntPtr hDc);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// Writes the given monitor's DPI for the chosen type; a zero result means success.
        /// </summary>
        [DllImport("Shcore.dll")]
        private static extern IntPtr GetDpiForMonitor([In]IntPtr hmonitor, [In]MonitorDpiType dpiType, out uint dpiX, out uint dpiY);
       
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);

        /// <summary>
        /// info must carry its structure size, which MonitorInfoEx sets in its field initializer.
        /// </summary>
        [DllImport("User32.dll", CharSet=CharSet.Auto)]
        public static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MonitorInfoEx info);

        [DllImport("user32.dll")]
        public static extern bool SetProcessDPIAware();

        #endregion

        /// <summary>
        /// SetProcessDpiAwareness returns this HRESULT when the process awareness was already set,
        /// for example by the application manifest.
        /// </summary>
        public const int E_ACCESSDENIED = unchecked((int)0x80070005);

        /// <summary>
        /// With MONITOR_DEFAULTTONEAREST, MonitorFromWindow returns the nearest monitor even when
        /// the window lies on none.
        /// </summary>
        private const int MonitorDefaultToNearest = 2;

        private const int S_OK = 0;

        /// <summary>
        /// The GDI LOGPIXELSX index: horizontal pixels per logical inch.
        /// </summary>
        private const int LogPixelsX = 88;

        #region Enum

        [StructLayout(LayoutKind.Sequential)]
        public struct NativeRect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [Flags]
        public enum ProcessAccessFlags : uint
        {
            All = 0x001F0FFF,
            Terminate = 0x00000001,
            CreateThread = 0x00000002,
            VirtualMemoryOperation = 0x00000008,
            VirtualMemoryRead = 0x00000010,
            DuplicateHandle = 0x00000040,
            CreateProcess = 0x000000080,
            SetQuota = 0x00000100,
            SetInformation = 0x00000200,
            QueryInformation = 0x00000400,
            QueryLimitedInformation = 0x00001000,
            Synchronize = 0x00100000
        }

        /// <summary>
        /// Matches the Win32 PROCESS_DPI_AWARENESS values passed to and read from Shcore.
        /// </summary>
        public enum PROCESS_DPI_AWARENESS
        {
            PROCESS_DPI_UNAWARE = 0,
            PROCESS_SYSTEM_DPI_AWARE = 1,
            PROCESS_PER_MONITOR_DPI_AWARE = 2
        }

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOZORDER = 0x0004,
            SWP_NOOWNERZORDER = 0x200,
            SWP_NOACTIVATE = 0x0010
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set by InitDPISettings. Both flags stay false until it runs, and again if both awareness
        /// calls fail.
        /// </summary>
        public static bool IsPerMonitorDPIEnabled { get; set; } = false;

        public static bool IsSystemDPIEnabled { get; set; } = false;
        #endregion

        /// <summary>
        /// Retrieves the DPI awareness of the current process.
        /// </summary>
        /// <returns>Process Dpi awareness.</returns>
        public static PROCESS_DPI_AWARENESS GetPerMonitorDPIAware()
        {
            PROCESS_DPI_AWARENESS awareness;
            // Builds a Process object for the current process id only to get its handle for the
            // Shcore query.
            GetProcessDpiAwareness(Process.GetProcessById(GetCurrentProcessId()).Handle, out awareness);
            return awareness;
        }

        /// <summary>
        /// Initialize  DPI settings as per Monitor,if not enable system DPI awareness
        /// </summary>
        public static void InitDPISettings()
        {
            try
            {
                // Per-monitor awareness is kept whenever SetPerMonitorDPIAware reports success,
                // including when the awareness had already been fixed earlier.
                if (SetPerMonitorDPIAware())
                {
                    IsPerMonitorDPIEnabled = true;
                    IsSystemDPIEnabled = false;
                    return;
                }
            }
            catch (DllNotFoundException)
            {
            }
            // Sets the process-default DPI awareness to system DPI awareness. <see cref="http://msdn.microsoft.com/en-us/library/dd464659(VS.85)"/>
            // Logical size and position of windows are adjusted to compensate - leading to blurry-looking content.
            if (SetProcessDPIAware())
            {
                // Fallback result: system-wide awareness through the user32 call.
                IsPerMonitorDPIEnabled = false;
                IsSystemDPIEnabled = true;
                return;
            }
            // Neither call succeeded, so both flags are cleared.
            IsPerMonitorDPIEnabled = false;
            IsSystemDPIEnabled = false;
        }

        /// <summary>
        ///  Sets the per monitor DPI awareness
        /// </summary>
        /// <returns>If DPI set successfully returns true, ELSE returns false</returns>
        public static bool SetPerMonitorDPIAware()
        {
            try
            {
                int result = SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.PROCESS_PER_MONITOR_DPI_AWARE);
                // E_ACCESSDENIED counts as success because it means the awareness was already set
                // before this call.
                if (result == S_OK || E_ACCESSDENIED == result)//Passes only if S_OK or if DPI is set by OS i.e. E_ACCESSDENIED
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, such as a missing DLL or entry point, becomes false so that
                // InitDPISettings can fall back to system awareness.
                return false;
            }
        }

        /// <summary>
        ///  Gets the system DPI
        /// </summary>
        /// <returns>dpiX</returns>
        public static double GetSystemDPI()
        {
            // GetDC(IntPtr.Zero) returns the screen DC, which is released again before returning.
            // At 150% scaling the result is 144, that is 96 × 1.5.
            IntPtr dc = GetDC(IntPtr.Zero);
            int dpiX = GetDeviceCaps(dc, LogPixelsX);
            ReleaseDC(IntPtr.Zero, dc);
            return (double)dpiX;//gets the system DPI,usually 96
        }

        /// <summary>
        /// Gets the Monitor DPI
        /// </summary>
        /// <param name="hwnd">hwnd object</param>
        /// <returns>dpiX</returns>
        public static double GetDpiForHwndSource(HwndSource hwnd)
        {
            uint dpiX, dpiY;
            // Only the horizontal DPI is returned, and any nonzero HRESULT falls back to 96 for
            // both axes.
            IntPtr result = GetDpiForMonitor(MonitorFromWindow(hwnd.Handle, MonitorDefaultToNearest), MonitorDpiType.Effective, out dpiX, out dpiY);
            if (result.ToInt32() != 0)
            {
                dpiX = 96;
                dpiY = 96;
            }
            return dpiX;
        }

        /// <summary>
        /// Scales the element with given Scale factor
        /// </summary>
        /// <param name="child">Child element to be scaled</param>
        /// <param name="scaleFactor">Factor to scale</param>
        /// <param name="compensateRender">RightToLeft implementation</param>
        public static void ScaleElement(FrameworkElement child, double scaleFactor, bool compensateRender = false)
        {
            // GetCurrentTransform strips a scale appended by an earlier call, so calling with 1.5
            // and then 2.0 leaves one ScaleTransform of 2.0, not 3.0. A factor of exactly 1.0
            // restores the unwrapped transforms instead of adding an identity scale.
            FlowDirection flowDirection = child.FlowDirection;
            Transform transformLayout = GetCurrentTransform((Transform)child.GetValue(FrameworkElement.LayoutTransformProperty));
            Transform transformRender = GetCurrentTransform((Transform)child.GetValue(UIElement.RenderTransformProperty));
            if (scaleFactor != 1.0)
            {
                child.SetValue(FrameworkElement.LayoutTransformProperty, GenerateTransform(transformLayout, scaleFactor));
                // With compensateRender set, a right-to-left element gets the same scale on its
                // render transform, and a left-to-right element gets its unwrapped render
                // transform back.
                if (compensateRender)
                {
                    if (flowDirection == FlowDirection.RightToLeft)
                        child.SetValue(UIElement.RenderTransformProperty, GenerateTransform(transformRender, scaleFactor));
                    else
                        child.SetValue(UIElement.RenderTransformProperty, transformRender);
                }
            }
            else
            {
                child.SetValue(FrameworkElement.LayoutTransformProperty, transformLayout);
                if (compensateRender)
                    child.SetValue(UIElement.RenderTransformProperty, transformRender);
            }
        }

        /// <summary>
        ///  Generates the Transform object
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="scaleFactor"></param>
        /// <returns></returns>
        private static Transform GenerateTransform(Transform transform, double scaleFactor)
        {
            // The existing transform goes first so the scale applies after it; GetCurrentTransform
            // relies on this order when it takes Children[0].
            var transformGroup = new TransformGroup();
            if (transform != null)
                transformGroup.Children.Add(transform);
            transformGroup.Children.Add(new ScaleTransform(scaleFactor, scaleFactor));
            return transformGroup;
        }

        /// <summary>
        ///  Gets the Current Tranform
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        private static Transform GetCurrentTransform(Transform transform)
        {
            // Example: a group [T, Scale] returns T; a group holding only a Scale, built when no
            // transform existed, returns null; a transform that is not a group comes back
            // unchanged.
            if (transform != null)
            {
                TransformGroup tG = transform as TransformGroup;
                if (tG != null && tG.Children.Count > 1)
                {
                    return tG.Children[0];
                }
                return tG == null ? transform : null;
            }

            return transform;
        }
        #endregion

        /// <summary>
        /// Sequential layout matching MONITORINFOEX. StructSize tells GetMonitorInfo which
        /// structure it receives, and DeviceName holds 32 characters, the CCHDEVICENAME length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 4)]
        public class MonitorInfoEx
        {
            internal int		StructSize = Marshal.SizeOf(typeof(MonitorInfoEx));
			internal NativeRect		MonitorRect;
			internal NativeRect		WorkRect;
			internal int		Flags;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
			internal char[]		DeviceName = new char[32];
		}
    }
}

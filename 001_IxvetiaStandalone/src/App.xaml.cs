/*
 * Every mouse press on any window is logged with its button state, its click count and a short
 * description of both the routed source and the original source, and the time of that latest click
 * is stored in the shared Configuration. OnStartup registers the class handler before base startup
 * runs, and OnPreviewMouseDown builds its text through GetSourceString.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Standalone
{
    public partial class App : Application
    {
        private static readonly log4net.ILog _Logger = new DefaultLoggerAdapter("UILogger");

        protected override void OnStartup(StartupEventArgs e)
        {
            // Globally register a function to handle the PreviewMouseDown events raised on Window instances.
            EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnPreviewMouseDown));
            base.OnStartup(e);
        }

        /// <summary>
        /// Joins the source's ToString with its DataContext text, then strips the listed namespace
        /// prefixes to shorten it; a non-FrameworkElement source yields "Name - " with nothing
        /// after the dash.
        /// </summary>
        public static string GetSourceString(object source)
        {
            string sourceName = source.ToString();
            FrameworkElement sourceElement = source as FrameworkElement;
            string sourceDataContext = sourceElement?.DataContext?.ToString();

            string sourceString = sourceName + " - " + sourceDataContext;
            return sourceString.Replace("System.Windows.Controls.", "")
                .Replace("System.Windows.Shapes.Rectangle.", "")
                .Replace("Infragistics.Windows.Ribbon.", "");
        }

        private static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Describe the event's source and original source.
                string sourceName = GetSourceString(e.Source);
                string originalSourceName = GetSourceString(e.OriginalSource);

                // Info left/right mouse button and mouse click
                string buttonInfo = (e.LeftButton == MouseButtonState.Pressed) ? "L" : "";
                buttonInfo += (e.RightButton == MouseButtonState.Pressed) ? "R" : "";
                // Example: left pressed on a double click gives "L2", and both buttons on a single
                // click give "LR1".
                buttonInfo += e.ClickCount;

                string info = buttonInfo + " " + sourceName + "; " + originalSourceName;
                _Logger.Info(info);

                // Stored as Unix milliseconds in UTC.
                Configuration.LastClickTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                // Any failure while describing or logging is logged here rather than escaping into
                // mouse input handling.
                _Logger.Error(ex);
            }
        }
    }
}

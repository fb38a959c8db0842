/*
 * Base window for dialogs. The constructor makes a borderless, non-resizable, topmost white window
 * of at least 700 by 200, centred on its owner and kept off the taskbar, with display-mode
 * ClearType text. Loading activates it, and Escape closes it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixvetia.Standalone.Shared.Window
{
    public class BaseDialog : BaseWindow
    {
        public BaseDialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            ShowActivated = true;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = false;
            Background = Brushes.White;
            Topmost = true;
            MinWidth = 700;
            MinHeight = 200;

            SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
            // PreviewKeyDown tunnels from the window before child controls handle the key, so
            // Escape closes the dialog even when a text box has focus.
            this.PreviewKeyDown += BaseDialog_PreviewKeyDown;
            this.Loaded += BaseDialog_Loaded;
        }

        private void BaseDialog_Loaded(object sender, RoutedEventArgs e)
        {
            Activate();
        }

        private void BaseDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}

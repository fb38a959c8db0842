/*
 * Reports the live state of the modifier keys and the left mouse button by reading WPF's static
 * Keyboard and Mouse on each get, and ignores every assignment. Example: with Control and Shift
 * held, Modifiers is Control|Shift, so IsShiftPressed and IsControlPressed are true and
 * IsNonePressed is false.
 */
using System.Windows.Input;

namespace Ixvetia.Standalone.Shared.Keyboard
{
    public class KeyboardMouseService : IKeyboardMouseService
    {
        public bool IsShiftPressed
        {
            get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            set { }
        }

        public bool IsControlPressed
        {
            get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control) != 0;
            set { }
        }

        public bool IsWindowPressed
        {
            get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Windows) != 0;
            set { }
        }
        
        public bool IsAltPressed
        {
            get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Alt) != 0;
            set { }
        }

        public bool IsNonePressed
        {
            get => System.Windows.Input.Keyboard.Modifiers == ModifierKeys.None;
            set { }
        }

        public bool IsLeftMouseButtonPressed
        {
            get => Mouse.LeftButton == MouseButtonState.Pressed ;
            set { }
        }
    }
}

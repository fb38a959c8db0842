/*
 * Declares settable pressed-state flags for modifier keys and the left mouse button, with a
 * separate flag for none pressed.
 */
namespace Ixvetia.Standalone.Shared.Keyboard
{
    public interface IKeyboardMouseService
    {
        bool IsAltPressed { get; set; }
        bool IsControlPressed { get; set; }
        bool IsNonePressed { get; set; }
        bool IsShiftPressed { get; set; }
        bool IsWindowPressed { get; set; }
        bool IsLeftMouseButtonPressed { get; set; }
    }
}

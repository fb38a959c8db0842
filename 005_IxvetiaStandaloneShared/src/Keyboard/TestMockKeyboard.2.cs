/*
 * Test double for the keyboard and mouse service whose flags are plain stored values that tests
 * set directly, with no link to real input. IsNonePressed is independent of the other flags, so a
 * test must keep it consistent itself.
 */
namespace Ixvetia.Standalone.Shared.Keyboard
{
    public class TestMockKeyboard : IKeyboardMouseService
    {
        private bool isShiftPressed;
        public bool IsShiftPressed
        {
            get => this.isShiftPressed;
            set => this.isShiftPressed = value;
        }

        private bool isControlPressed;
        public bool IsControlPressed
        {
            get => this.isControlPressed;
            set => this.isControlPressed = value;
        }

        private bool isWindowPressed;
        public bool IsWindowPressed
        {
            get => this.isWindowPressed;
            set => this.isWindowPressed = value;
        }

        private bool isAltPressed;
        public bool IsAltPressed
        {
            get => this.isAltPressed;
            set => this.isAltPressed = value;
        }

        private bool isNonePressed;
        public bool IsNonePressed
        {
            get => this.isNonePressed;
            set => this.isNonePressed = value;
        }

        private bool isLeftMouseButtonPressed;
        public bool IsLeftMouseButtonPressed
        {
            get => this.isLeftMouseButtonPressed;
            set => this.isLeftMouseButtonPressed = value;
        }

        /// <summary>
        /// Clears the five key flags; IsLeftMouseButtonPressed keeps its value.
        /// </summary>
        public void Reset()
        {
            this.IsShiftPressed = false;
            this.IsControlPressed = false;
            this.IsWindowPressed = false;
            this.IsAltPressed = false;
            this.IsNonePressed = false;
        }
    }
}

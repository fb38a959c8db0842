/*
 * Test double for the keyboard and mouse service: each property simply stores what a test assigns,
 * with no link to real input, so a test sets exactly the flags it needs.
 */
namespace Ixvetia.Standalone.Shared.Keyboard
{
	public class TestMockKeyboard : IKeyboardMouseService
	{
		private bool _isShiftPressedField;
		public bool IsShiftPressed
		{
			get => _isShiftPressedField;
			set => _isShiftPressedField = value;
		}

		private bool _isControlPressedField;
		public bool IsControlPressed
		{
			get => _isControlPressedField;
			set => _isControlPressedField = value;
		}

		private bool _isWindowPressedField;
		public bool IsWindowPressed
		{
			get => _isWindowPressedField;
			set => _isWindowPressedField = value;
		}

		private bool _isAltPressedField;
		public bool IsAltPressed
		{
			get => _isAltPressedField;
			set => _isAltPressedField = value;
		}

		/// <summary>
		/// IsNonePressed is its own field and is not computed from the other modifier flags.
		/// </summary>
		private bool _isNonePressedField;
		public bool IsNonePressed
		{
			get => _isNonePressedField;
			set => _isNonePressedField = value;
		}

		private bool _isLeftMouseButtonPressed;
		public bool IsLeftMouseButtonPressed
		{
			get => _isLeftMouseButtonPressed;
			set => _isLeftMouseButtonPressed = value;
		}

		/// <summary>
		/// Clears the five modifier flags; IsLeftMouseButtonPressed is not touched and keeps its
		/// value across Reset.
		/// </summary>
		public void Reset()
		{
			IsShiftPressed = false;
			IsControlPressed = false;
			IsWindowPressed = false;
			IsAltPressed = false;
			IsNonePressed = false;
		}
	}
}

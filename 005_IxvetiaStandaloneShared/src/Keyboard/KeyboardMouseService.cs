/*
 * Reports live keyboard modifier and left mouse button state by reading WPF's Keyboard.Modifiers
 * and Mouse.LeftButton on every get.
 */
using System.Windows.Input;


namespace Ixvetia.Standalone.Shared.Keyboard
{
	/// <summary>
	/// Hiermit lässt sich überprüfen, welche Buttons gerade gedrückt sind.
	/// </summary>
	public class KeyboardMouseService : IKeyboardMouseService
	{

		/// <summary>
		/// Setters discard assignments; each getter masks Modifiers with one flag, so Shift reads
		/// true even while Control is also held.
		/// </summary>
		public bool IsShiftPressed { get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Shift)!=0; set { } }
		public bool IsControlPressed { get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Control)!=0; set { } }
		public bool IsWindowPressed { get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Windows) != 0; set { } }
		public bool IsAltPressed { get => (System.Windows.Input.Keyboard.Modifiers & ModifierKeys.Alt) != 0; set { } }
		/// <summary>
		/// True only when no modifier at all is held.
		/// </summary>
		public bool IsNonePressed { get => System.Windows.Input.Keyboard.Modifiers == ModifierKeys.None;  set { } }
		public bool IsLeftMouseButtonPressed { get => Mouse.LeftButton == MouseButtonState.Pressed; set {  } }
	}
}

/*
 * Code-behind for a context menu theme's search panel: opening its popup copies text from a text
 * box under the owner's visual root into the panel's search box, keyboard focus is held in that
 * box, and a clear button empties a nearby text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Themes.Themes.Ixvetia
{
    public partial class ContextMenu : ResourceDictionary
    {
        public ContextMenu()
        {
            InitializeComponent();
        }

        private void SearchPanelPopup_Opened(object sender, System.EventArgs e)
        {
            var popup = sender as Popup;

            DependencyObject uiElementToSearch = popup.TemplatedParent as Visual;
            DependencyObject rootControl = uiElementToSearch.VisualUpwardSearchToRoot();
            if (rootControl != null)
            {
                TextBox textBoxToSearch = (rootControl as Visual).FindVisualDownwardSearchSingleChild<TextBox>();
                TextBox searchTextBox = popup.FindLogicalDownwardSearchSingleChild<TextBox>();
                if (searchTextBox != null && textBoxToSearch != null)
                {
                    searchTextBox.Text = textBoxToSearch.Text;
                }
            }
        }

        private void SearchPanelTextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            bool isTabKey = Keyboard.IsKeyDown(Key.Tab);
            var parent = (sender as TextBox).VisualUpwardSearchToRoot() as System.Windows.UIElement;
            // Handling the preview cancels the focus loss while the root still holds keyboard
            // focus; pressing Tab or moving focus to another text box is let through.
            if (!isTabKey && parent != null && parent.IsKeyboardFocusWithin && !(e.NewFocus is TextBox))
            {
                e.Handled = true;
            }
        }

        private void SearchPanelClearButton_Click(object sender, RoutedEventArgs e)
        {
            // The target is searched for below the button's parent, so the cleared text box must
            // lie in that parent's visual subtree.
            var textBox = ((sender as Button).Parent as Visual).FindVisualDownwardSearchSingleChild<TextBox>();
            if (textBox != null)
            {
                textBox.Text = string.Empty;
            }
        }
    }
}

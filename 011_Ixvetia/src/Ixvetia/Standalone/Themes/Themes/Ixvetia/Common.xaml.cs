/*
 * Code-behind for a theme resource dictionary whose handlers swallow bring-into-view requests and
 * make a mouse click on a data grid cell act directly on the control inside it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Themes.Themes.Ixvetia
{
    public partial class Common : ResourceDictionary
    {
        public Common()
        {
            InitializeComponent();
        }

        private void DefaultHandler(object sender, RequestBringIntoViewEventArgs e)
        {
            // Handling the bubbling request stops ancestors such as a scroll viewer from scrolling
            // to the element.
            e.Handled = true;
        }

        private void OnCellSelected(object sender, RoutedEventArgs e)
        {
            var cell = (DataGridCell)sender;
            // Only selection made under the mouse is acted on, so keyboard or programmatic
            // selection leaves focus alone.
            if (cell.IsMouseOver)
            {
                cell.IsEditing = cell.IsEditing;

                var control = cell.FindVisualDownwardSearchSingleChild<Control>();
                if (control != null)
                {
                    control.Focus();
                    Keyboard.Focus(control);

                    // A checkbox is toggled and a combo box opened, so one click both selects the
                    // cell and operates its control.
                    if (control is CheckBox)
                    {
                        (control as CheckBox).IsChecked = !(control as CheckBox).IsChecked;
                    }
                    else if (control is ComboBox)
                    {
                        (control as ComboBox).IsDropDownOpen = true;
                    }
                }
            }
        }
    }
}

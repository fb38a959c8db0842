/*
 * Code-behind for a user control whose grid lists ReplacementItem rows. On Up or Down key release
 * it moves the selection by one row, stopping at the grid's edges. It also sets the current cell
 * to that row's first column, then moves keyboard focus onward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.Standalone.Component.UrlPathReplacement.Model;

namespace Ixvetia.Standalone.Component.UrlPathReplacement
{
    /// <summary>
    /// Interaction logic for UrlPathReplacementView.xaml
    /// </summary>
    public partial class UrlPathReplacementView : UserControl
    {
        public UrlPathReplacementView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Up and Down set moveUp; other keys leave it null, so nothing happens.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            bool? moveUp = null;
            var grid = UrlDataGrid;
            if (grid == null) return;

            if (e.Key == Key.Up)
            {
                moveUp = true;
            }
            else if (e.Key == Key.Down)
            {
                moveUp = false;
            }

            if (moveUp.HasValue)
            {
                // Up from row 0 or with no selection (-1), or Down from the last row, returns
                // unchanged.
                bool end = false;
                int sel = grid.SelectedIndex;
                if (moveUp.Value == true)
                {
                    if (sel > 0)
                    {
                        sel -= 1;
                    }
                    else
                    {
                        end = true;
                    }
                }
                else
                {
                    // With three rows and row 2 selected, 2 < 2 fails, so Down stops; with no
                    // selection, -1 becomes 0.
                    if (sel < (grid.Items.Count - 1))
                    {
                        sel += 1;
                    }
                    else
                    {
                        end = true;
                    }
                }

                if (end) return;

                ReplacementItem item = grid.Items[sel] as ReplacementItem;
                // The current cell follows the new row, at its first column.
                var cellInfo = new DataGridCellInfo(item, grid.Columns[0]);
                grid.CurrentCell = cellInfo;
                grid.SelectedIndex = sel;

                // Focus then moves from its present element to the next in tab order.
                var focused = Keyboard.FocusedElement as FrameworkElement;
                focused.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}

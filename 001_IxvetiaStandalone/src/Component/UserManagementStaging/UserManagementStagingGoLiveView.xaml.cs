/*
 * Code-behind for a view with two data grids, where the Up and Down arrow keys step through
 * production columns row by row. Each handler passes its grid and a fixed column index to one
 * shared routine. That routine moves the selection one row, makes the same column in the new row
 * the current cell and moves keyboard focus onward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.UmDb.Model;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    /// <summary>
    /// Interaktionslogik für UserManagementStagingGoLiveView.xaml
    /// </summary>
    public partial class UserManagementStagingGoLiveView : UserControl
    {
        public UserManagementStagingGoLiveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Up and Down act; any other key leaves moveSelectionUp null and nothing happens.
        /// Moves past an edge are dropped: Up on row 0 or Down on the last row does nothing. With
        /// no selection (index -1), Down lands on row 0 and Up is ignored. For example, with 5 rows
        /// and row 2 selected, Down selects row 3 and sets the current cell to row 3 in column
        /// columnIndex.
        /// </summary>
        private void KeyUp(DataGrid dg, KeyEventArgs e, int columnIndex, bool isMapService = false)
        {
            bool? moveSelectionUp = null;

            var dataGrid = dg;
            if (dataGrid == null) return;

            if (e.Key == Key.Up)
            {
                moveSelectionUp = true;
            }
            else if (e.Key == Key.Down)
            {
                moveSelectionUp = false;
            }

            if (moveSelectionUp.HasValue)
            {
                var ignoreMove = false;

                var selectedIndex = dataGrid.SelectedIndex;

                if (moveSelectionUp.Value)
                {
                    if (selectedIndex > 0)
                        selectedIndex--;
                    else
                        ignoreMove = true;
                }
                else
                {
                    if (selectedIndex < dataGrid.Items.Count - 1)
                        selectedIndex++;
                    else
                        ignoreMove = true;
                }

                if (ignoreMove) return;
                // The two branches differ only in the item type cast. CurrentCell is set before
                // SelectedIndex, and then focus is moved to the next element after the one
                // currently focused.
                if (isMapService)
                {
                    var item = dataGrid.Items[selectedIndex] as MapServiceParameter;
                    var cellInfo = new DataGridCellInfo(item, dataGrid.Columns[columnIndex]);
                    dataGrid.CurrentCell = cellInfo;
                    dataGrid.SelectedIndex = selectedIndex;
                    (Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    var item = dataGrid.Items[selectedIndex] as DatasourceParameter;
                    var cellInfo = new DataGridCellInfo(item, dataGrid.Columns[columnIndex]);
                    dataGrid.CurrentCell = cellInfo;
                    dataGrid.SelectedIndex = selectedIndex;
                    (Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }

        private void OnKeyUpMapServiceProduction(object sender, KeyEventArgs e)
        {

            // The map-service grid steps along column 1; the datasource handlers below use columns
            // 5 to 9 of their grid.
            KeyUp(MapserviceParametersDataGrid, e, 1, true);

        }

        private void OnKeyUpProduction5(object sender, KeyEventArgs e)
        {
            KeyUp(DatasourceParametersDataGrid, e, 5);
        }

        private void OnKeyUpProduction6(object sender, KeyEventArgs e)
        {
            KeyUp(DatasourceParametersDataGrid, e, 6);
        }

        private void OnKeyUpProduction7(object sender, KeyEventArgs e)
        {
            KeyUp(DatasourceParametersDataGrid, e, 7);
        }

        private void OnKeyUpProduction8(object sender, KeyEventArgs e)
        {
            KeyUp(DatasourceParametersDataGrid, e, 8);
        }

        private void OnKeyUpProduction9(object sender, KeyEventArgs e)
        {
            KeyUp(DatasourceParametersDataGrid, e, 9);
        }
    }
}

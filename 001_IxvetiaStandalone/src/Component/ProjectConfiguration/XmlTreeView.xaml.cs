/*
 * Code-behind for a tree of XML model elements that passes mouse selection to the tree's view
 * model and runs drag and drop within a tree or between trees. A left press records the press
 * point and the pressed element on the selection service; a move past the system drag distance
 * starts a drag carrying the source tree's view model. Drag-over and drop share the same
 * drop-position logic and copy-or-move rules. _startPoint and _dragOverPoint are shared across
 * these handlers, and the drop acts only if drag-over has moved _dragOverPoint far enough from the
 * press.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    /// <summary>
    /// Интерактивная логика для XmlTreeView.xaml
    /// </summary>
    public partial class XmlTreeView : UserControl
    {
        public XmlTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Нужно, если выбранный элемент не в центре, иначе, резкий скачок отображаемой области.
        /// </summary>
        private void treeView_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        #region Drag

        private void treeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both points restart at the press position, so a drop with no qualifying drag-over
            // afterwards sees zero distance and does nothing.
            _dragOverPoint = _startPoint = e.GetPosition(this);

            // The preview runs from the outermost item inwards, so the pressed item is set last.
            var item = (TreeViewItem)sender;
            ((XmlTreeViewModel)item.GetTree().DataContext).XmlTreeViewSelectionElementService.BoundSelectedItemDown = item.DataContext as XmlTreeModelElement;
        }

        private void treeView_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = (TreeViewItem)sender;
            ((XmlTreeViewModel)item.GetTree().DataContext).XmlTreeViewSelectionElementService.BoundRightSelectedItem = item.DataContext as XmlTreeModelElement;

            // Handled keeps the ancestor items from adding themselves to the selection too.
            e.Handled = true;
        }

        private void treeView_MouseMove(object sender, MouseEventArgs e)
        {
            var item = (TreeViewItem)sender;
            var position = e.GetPosition(this);

            // Returns unless the left button is held and the pointer has left the system's minimum
            // drag rectangle on at least one axis.
            if (e.LeftButton != MouseButtonState.Pressed ||
                (Math.Abs(position.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance &&
                 Math.Abs(position.Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }

            // Handled keeps the ancestor items from starting a drag of their own once this one ends.
            // The drop moves or copies this tree's selection; the drag-over first makes the pressed
            // item the selection when it lies outside it.
            e.Handled = true;
            // DoDragDrop blocks until the drop ends, and its returned effect is not used here.
            DragDrop.DoDragDrop(item, new DataObject(typeof(XmlTreeViewModel), item.GetTree().DataContext), DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Press position relative to this control.
        /// </summary>
        private Point _startPoint = new Point(0, 0);
        /// <summary>
        /// Last drag-over position, updated only while the dragged data carries an
        /// XmlTreeViewModel.
        /// </summary>
        private Point _dragOverPoint = new Point(0, 0);

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            var item = sender as TreeViewItem;
            if (item == null) { return; }

            var treeviewModel = item.GetTree().DataContext as IDragDropable;

            // Dropping on the item itself means In; only grids named before or after change it.
            DropPosition position = DropPosition.In;

            var theGrid = e.OriginalSource as Grid;

            if (theGrid != null && theGrid.Name.Equals("before"))
            {
                position = DropPosition.Before;
            }

            if (theGrid != null && theGrid.Name.Equals("after"))
            {
                position = DropPosition.After;
            }

            var xmlTreeViewModel = e.Data.GetData(typeof(XmlTreeViewModel)) as XmlTreeViewModel;
            // Foreign data leaves the point unchanged, so a later drop of such data usually fails
            // the distance check.
            _dragOverPoint = (xmlTreeViewModel != null) ? e.GetPosition(this) : _dragOverPoint;

            // Reference comparison: true only when the item's tree view model is the one carried
            // by the drag.
            var isDragAndDropInSameTree = treeviewModel == xmlTreeViewModel;
            var isCtrlKeyDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

            var isProjectTreeitem = treeviewModel != null && treeviewModel.CanDropElements(item.DataContext, position, e.Data);
            // Copy needs Ctrl or a different source tree, plus Copy among the offered effects. In
            // the same tree without Ctrl, this is false and the drag can only be a move.
            var isCopy = (isCtrlKeyDown || !isDragAndDropInSameTree) && (e.Effects & DragDropEffects.Copy) == DragDropEffects.Copy;
            var isMove = (e.Effects & DragDropEffects.Move) == DragDropEffects.Move;

            // Copy wins over Move, and Move is offered only within the same tree. Either effect
            // also needs CanDropElements to accept the target, position and data. Everything else
            // shows None.
            if (treeviewModel != null && isCopy && isProjectTreeitem)
            {
                e.Effects = DragDropEffects.Copy;
            }
            else if (treeviewModel != null && isMove && isDragAndDropInSameTree && isProjectTreeitem)
            {
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void treeView_Drop(object sender, DragEventArgs e)
        {
            var item = sender as TreeViewItem;
            if (item == null) { return; }

            var treeviewModel = item.GetTree().DataContext as IDragDropable;

            DropPosition position = DropPosition.In;

            var theGrid = e.OriginalSource as FrameworkElement;

            if (theGrid != null && theGrid.Name.Equals("before"))
            {
                position = DropPosition.Before;
            }

            if (theGrid != null && theGrid.Name.Equals("after"))
            {
                position = DropPosition.After;
            }

            // True when the last drag-over point lies beyond the minimum drag distance from the
            // press on either axis. Example: a press at (0,0) and a drag-over at (10,0) passes if
            // 10 exceeds the horizontal minimum.
            var isOnlySlightlyDragged = Math.Abs(_dragOverPoint.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(_dragOverPoint.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance;

            if (isOnlySlightlyDragged)
            {
                var allowed = (e.AllowedEffects == DragDropEffects.None) == false;
                var designerItemViewModel = e.Data.GetData(typeof(XmlTreeViewModel)) as XmlTreeViewModel;
                var isDragAndDropInSameTree = treeviewModel == designerItemViewModel;
                var isCtrlKeyDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
                // Same copy rule as in drag-over, evaluated again at drop time with the current
                // Ctrl state.
                var isCopy = (isCtrlKeyDown || !isDragAndDropInSameTree) && (e.Effects & DragDropEffects.Copy) == DragDropEffects.Copy;

                if (treeviewModel != null && allowed)
                {
                    treeviewModel.DropElements(item.DataContext, position, e.Data, isCopy);
                }
            }

            // The effect reported back to DoDragDrop is always None.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }
        #endregion

    }
}

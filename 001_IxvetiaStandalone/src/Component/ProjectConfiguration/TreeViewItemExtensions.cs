using System.Windows.Controls;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    public static class TreeViewItemExtensions
    {
        /// <summary>
        /// The tree view that holds the item.
        /// </summary>
        public static TreeView GetTree(this TreeViewItem item)
        {
            return WindowHelper.VisualUpwardSearch<TreeView>(item);
        }
    }
}

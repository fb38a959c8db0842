/*
 * Puts the names of a tree element and all its ancestors on the clipboard, ordered from root to
 * element and joined by " / ". For example, root "A" with child "B" and element "C" gives "A / B /
 * C".
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

    public class CopyPathService
    {
        /// <summary>
        /// Clipboard.SetText is a WPF call and runs on the calling thread.
        /// </summary>
        internal Task<int> ExecuteCopyPath(XmlTreeViewService service, XmlTreeModelElement element)
        {
            var parents = this.GetParentsRootToThis(element);
            Clipboard.SetText(
                string.Join(
                    " / ",
                    parents.Select(p => p.Name)));

            return Task.FromResult(0);
        }

        /// <summary>
        /// The method recurses to the parent before adding the current element, which yields
        /// root-first order. A null element ends the recursion, and recursion depth equals tree
        /// depth.
        /// </summary>
        private List<XmlTreeModelElement> GetParentsRootToThis(XmlTreeModelElement element, List<XmlTreeModelElement> list = null)
        {
            if (list == null)
            {
                list = new List<XmlTreeModelElement>();
            }

            if (element == null)
            {
                return list;
            }

            this.GetParentsRootToThis(element?.ParentElement, list);
            list.Add(element);
            return list;
        }
    }
}

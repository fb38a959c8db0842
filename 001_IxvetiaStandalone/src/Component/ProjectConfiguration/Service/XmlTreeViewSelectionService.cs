/*
 * Holds the tree view's selected elements and answers questions about them for delete, copy and
 * move actions, such as whether they share a parent and form one contiguous run. Shift selection
 * is worked out by the public GetSelectionByShift. It first walks upward from the source, then
 * downward, and finally repeats both walks from the target. The private recursive walker visits
 * visible rows, descending only into expanded elements, and collects each row it passes until it
 * reaches the target.
 */
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Service;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewSelectionService
    {
        /// <summary>
        /// Logs the name of every element the shift walk visits at debug level.
        /// </summary>
        private readonly log4net.ILog _Logger = new DefaultLoggerAdapter<XmlTreeViewSelectionService>();

        public XmlTreeViewSelectionService()
        {
            SelectedItems = new ObservableCollection<XmlTreeModelElement>();
        }

        public ObservableCollection<XmlTreeModelElement> SelectedItems { get; set; }

        /// <summary>
        /// True when some other selected element, compared by reference, passes
        /// IsTargetElementOrItsParentThis for the target.
        /// </summary>
        private bool IsElementChildrenOfSelectedItem(IXmlElement targetElement)
        {
            return SelectedItems.Select(a => a.Element).Any(e => e != targetElement && e.IsTargetElementOrItsParentThis(targetElement));
        }

        /// <summary>
        /// Return only the parent elements in the selecteditems.
        /// If the children of a selected element are also selected, they are not included in this list.
        /// </summary>
        public HashSet<XmlTreeModelElement> SelectedItemsReducedParentToDeleteCopyMove
        {
            get
            {
                // Each selected item is checked against all others; the HashSet also drops
                // duplicate entries.
                return new HashSet<XmlTreeModelElement>(SelectedItems.Where(e => !IsElementChildrenOfSelectedItem(e.Element)).ToList());
            }
        }

        public XmlTreeModelElement ElementFilterRootElement { get; internal set; }

        /// <summary>
        /// goBack allows moving on to siblings and the parent; wentBack marks arrival at a parent
        /// from below. The shared list keeps every row passed, because in the walk's direction each
        /// one lies between source and target; null means the target was not reached.
        /// </summary>
        private List<XmlTreeModelElement> GetSelectionByShift(XmlTreeModelElement source, XmlTreeModelElement target, XmlTreeModelElement current, bool downDirection, bool goBack = true, bool wentBack = false, List<XmlTreeModelElement> currentElements = null)
        {
            if (currentElements == null)
            {
                currentElements = new List<XmlTreeModelElement>();
            }

            // The walk ends once it climbs past the root, whose parent is null; equal source and
            // target always yield null.
            if (current == null || source == target)
            {
                return null;
            }

            _Logger.Debug(current.Name);
            // When going up into an expanded sibling or child, its visible children lie between it
            // and the previous row, so they are visited last to first before the element itself.
            if (current.IsExpanded && !downDirection && !goBack)
            {
                foreach (var child in Enumerable.Reverse(current.Children))
                {
                    if (GetSelectionByShift(source, target, child, downDirection, false, false, currentElements) != null)
                    {
                        return currentElements;
                    }
                }
            }

            // Walking down, a parent reached from below lies above the rows already passed, so it
            // is skipped; walking up it is the next row and is added.
            if (!downDirection || !wentBack)
            {
                currentElements.Add(current);
            }

            if (current == target)
            {
                return currentElements;
            }

            // Walking down, an expanded element's children come right after it; they are not
            // revisited when returning to a parent.
            if (current.IsExpanded && downDirection && !wentBack)
            {
                foreach (var child in current.Children)
                {
                    if (GetSelectionByShift(source, target, child, downDirection, false, false, currentElements) != null)
                    {
                        return currentElements;
                    }
                }
            }

            // Siblings are searched with goBack false so they do not climb on their own; only the
            // start element and parents reached by climbing continue upward.
            if (current.ParentElement != null && goBack)
            {
                foreach (var sibling in GetSiblingsInDirection(current, downDirection))
                {
                    if (GetSelectionByShift(source, target, sibling, downDirection, false, false, currentElements) != null)
                    {
                        return currentElements;
                    }
                }
            }

            if (goBack)
            {
                return GetSelectionByShift(source, target, current.ParentElement, downDirection, true, true, currentElements);
            }

            return null;
        }

        public bool AreAllElementsInSameParent()
        {
            if (SelectedItems.Count < 2)
            {
                return true;
            }

            // Parents are compared by their XML elements, by reference, with the first item's
            // parent; items without a parent compare equal to each other.
            return SelectedItems.All(i => i?.ParentElement?.Element == SelectedItems[0]?.ParentElement?.Element);
        }

        public bool AreAllElementsOfParentSameName(IXmlElement element)
        {
            if (element?.Parent == null)
            {
                return true;
            }

            // This checks all children of the element's parent, selected or not, against the first
            // child's name.
            var children = element?.Parent.Children.ToList();
            if (children.Count < 2)
            {
                return true;
            }

            return children.All(c => string.Equals(c.Name, children.FirstOrDefault().Name));
        }

        public bool IsPositionStrictlyIncreasing()
        {
            if (SelectedItems.Count == 0)
            {
                return true;
            }

            // Not in same parent
            if (!AreAllElementsInSameParent())
            {
                return false;
            }

            // Sorted positions must form a run without gaps: 2, 3, 4 passes; 2, 4 or 2, 2 fails.
            var positionList = SelectedItems.Select(i => i.Element.GetPositionOfElementInParent()).OrderBy(e => e).ToList();
            var firstElementPosition = positionList.FirstOrDefault();
            for (var i = 0; i < positionList.Count; i++)
            {
                if (positionList[i] != firstElementPosition + i)
                {
                    return false;
                }
            }

            return true;
        }

        public bool AreAllElementsInSameParentAndAreSameType()
        {
            if (SelectedItems.Count == 0)
            {
                return true;
            }

            if (!AreAllElementsInSameParent())
            {
                return false;
            }

            return AreAllElementsOfParentSameName(SelectedItems.FirstOrDefault()?.Element);
        }

        /// <summary>
        /// Example: under root R, A is expanded with children A1 and A2, followed by B; source A2,
        /// target B. The upward walk passes A1, A and R, then finds no parent and fails. The
        /// downward walk adds A2, finds no sibling after it, returns to A without adding it, then
        /// visits A's next sibling B and returns A2, B.
        /// </summary>
        public List<XmlTreeModelElement> GetSelectionByShift(XmlTreeModelElement source, XmlTreeModelElement target, bool firstCall = true)
        {
            var a = GetSelectionByShift(source, target, source, false);
            if (a != null)
            {
                return a;
            }

            var b = GetSelectionByShift(source, target, source, true);
            if (b != null)
            {
                return b;
            }

            // The retry swaps source and target and passes false, so it runs once; its list starts
            // at the target.
            if (firstCall)
            {
                //could not find elements with forward searches -> seach reverse from target
                return GetSelectionByShift(target, source, false);
            }

            return null;
        }

        /// <summary>
        /// Siblings exclude current and are ordered outward from it; a root gives an empty list and
        /// a null element gives null.
        /// </summary>
        public List<XmlTreeModelElement> GetSiblingsInDirection(XmlTreeModelElement current, bool bottomDirection)
        {
            if (current == null)
            {
                return null;
            }

            var result = new List<XmlTreeModelElement>();

            if (current.ParentElement != null)
            {
                var i = current.ParentElement.Children.IndexOf(current);
                if (bottomDirection)
                {
                    for (int j = i + 1; j < current.ParentElement.Children.Count; j++)
                    {
                        result.Add(current.ParentElement.Children[j]);
                    }
                }
                else
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        result.Add(current.ParentElement.Children[j]);
                    }
                }
            }

            return result;
        }
    }
}

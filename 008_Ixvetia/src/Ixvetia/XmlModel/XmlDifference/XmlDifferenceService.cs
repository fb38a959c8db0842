/*
 * Computes the list of BaseAction steps that turn an old XML element into the current one,
 * recursing into matched children. Children are paired in passes of falling strictness. Identical
 * XML at the same position is dropped as unchanged, and identical XML at another position becomes
 * a move. Same-named children nearest by deep distance are compared recursively, and what remains
 * becomes inserts or deletes. Each pass removes matched pairs from the two children collections,
 * so later passes see only unmatched children. A final step drops moves that are fully explained
 * by inserted siblings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Service;
using Ixvetia.XmlModel.XmlDifference.Model;
using Ixvetia.XmlModel.XmlDifference.Service;

namespace Ixvetia.XmlModel.XmlDifference
{
    /// <summary>
    /// A service that provides helper functions to determine the difference actions between xml elements.
    /// </summary>
    public class XmlDifferenceService
    {
        

        /// <summary>
        /// Gets the xml changes from oldElement to currentElement
        /// </summary>
        public List<BaseAction> CompareXml(IXmlElement oldXmlElement, IXmlElement currentXmlElement)
        {
            List<BaseAction> actions = new List<BaseAction>();
            CompareXml(oldXmlElement, currentXmlElement, actions);
            return actions;
        }

        private void CompareXml(IXmlElement oldElement, IXmlElement currentElement, List<BaseAction> actions)
        {
            // Equal outer XML means no actions, which also ends the recursion for this subtree.
            if (string.Equals(oldElement.OuterXml, currentElement.OuterXml)) return;

            var actionsInThisRun = new List<BaseAction> {};
            // Attribute changes on this element are recorded before any child actions.
            actionsInThisRun.AddRange(new AttributeDiffService().GetChanges(oldElement, currentElement));

            var currentChildren = currentElement.Children;
            var oldChildren = oldElement.Children;

            // ToList takes a snapshot so removals inside the loop don't disturb the enumeration.
            foreach (var child in currentChildren.ToList())
            {
                // A child whose XML and position both match an old child is unchanged; both are
                // removed from further matching.
                var oldChild = oldChildren.FirstOrDefault(e=>string.Equals(e.OuterXml,child.OuterXml) && e.GetPositionOfElementInParent()==child.GetPositionOfElementInParent());
                if (oldChild != null)
                {
                    oldChildren.Remove(oldChild);
                    currentChildren.Remove(child);
                }
            }
            foreach (var child in oldChildren.ToList())
            {
                var currentChild = currentChildren.FirstOrDefault(e=>string.Equals(e.OuterXml,child.OuterXml) && e.GetPositionOfElementInParent()==child.GetPositionOfElementInParent());
                if (currentChild != null)
                {
                    oldChildren.Remove(currentChild);
                    currentChildren.Remove(child);
                }
            }
            foreach (var child in currentChildren.ToList())
            {
                // Same XML at a different position is recorded as a move.
                var oldChild = oldChildren.FirstOrDefault(e => string.Equals(e.OuterXml, child.OuterXml));
                if (oldChild != null)
                {
                    actionsInThisRun.Add(new MoveElementAction() { OldElement = oldChild, NewElement = child });
                    oldChildren.Remove(oldChild);
                    currentChildren.Remove(child);
                }
            }
            foreach (var child in oldChildren.ToList())
            {
                var currentChild = currentChildren.FirstOrDefault(e => string.Equals(e.OuterXml, child.OuterXml));
                if (currentChild != null)
                {
                    actionsInThisRun.Add(new MoveElementAction() { OldElement = currentChild, NewElement = child });
                    oldChildren.Remove(currentChild);
                    currentChildren.Remove(child);
                }
            }

            foreach (var child in currentChildren.ToList())
            {
                // Among old children with the same name, the one with the smallest deep distance
                // is chosen and compared recursively; its nested actions go into this level's
                // list.
                var oldChild = oldChildren.Where(e => string.Equals(e.Name, child.Name)).OrderBy(e => new XmlElementDistanceService().GetDeepDistance(e, child)).FirstOrDefault();
                if (oldChild != null)
                {
                    CompareXml(oldChild, child, actionsInThisRun);
                    currentChildren.Remove(child);
                    oldChildren.Remove(oldChild);
                }
                else
                {
                    // With no same-named old child left, the child counts as inserted. It stays in
                    // currentChildren, which the move check below relies on.
                    actionsInThisRun.Add(new InsertElementAction()
                    {
                        Element = child,
                        Parent = child.Parent
                    });
                }
            }
            foreach (var child in oldChildren.ToList())
            {
                var currentChild = currentChildren.Where(e => string.Equals(e.Name, child.Name)).OrderBy(e => new XmlElementDistanceService().GetDeepDistance(e, child)).FirstOrDefault();
                if (currentChild != null)
                {
                    CompareXml(child, currentChild, actionsInThisRun);
                    currentChildren.Remove(currentChild);
                    oldChildren.Remove(child);
                }
                else
                {
                    // An unmatched old child is deleted; the current element is recorded as the
                    // parent it was expected under.
                    actionsInThisRun.Add(new DeleteElementAction()
                    {
                        OldElement = child,
                        NewElementParent = currentElement,
                    });
                }

            }

            // A move is dropped when the inserted siblings before its new position account for the
            // whole shift. Example: old position 1, new position 3, two inserted elements at
            // positions below 3 gives 2 == 3 - 1, so the move is removed.
            foreach (var move in actionsInThisRun.OfType<MoveElementAction>().ToList())
            {
                if (actionsInThisRun.OfType<InsertElementAction>().Count(a=>currentChildren.Contains(a.Element) && a.Element.GetPositionOfElementInParent()<move.NewElement.GetPositionOfElementInParent())
                    ==move.NewElement.GetPositionOfElementInParent()-move.OldElement.GetPositionOfElementInParent())
                {
                    actionsInThisRun.Remove(move);
                }
            }


            // This level's actions, including those added by recursive calls, are appended to the
            // caller's list only after all passes have finished.
            actionsInThisRun.ForEach(a => actions.Add(a));

        }
    }
}

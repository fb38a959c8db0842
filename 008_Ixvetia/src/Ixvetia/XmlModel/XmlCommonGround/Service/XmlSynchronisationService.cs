/*
 * Merges one or more same-named source elements into a Common Ground element, then walks their
 * children recursively. Children are paired in passes, starting from links already stored, then
 * the custom services' runs, then looser likeness tests. A source child with no partner is
 * imported as a deep clone, paired children are synchronised in turn, and Common Ground children
 * never reached are deleted. The connection store links source elements to Common Ground elements
 * and lasts as long as the instance, while the traversed list and the result are shared by the
 * whole recursion and only grow.
 */
namespace Ixvetia.XmlModel.XmlCommonGround.Service
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using AttributeMerging;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.XmlModel.XmlCommonGround.Model;
    using Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation;

    public class XmlSynchronisationService
    {
        /// <summary>
        /// Indexer writes overwrite, so the latest pairing of an element wins; because the store
        /// outlives one call, a later synchronisation on the same instance can reuse earlier
        /// pairings in its first pass.
        /// </summary>
        private readonly IDictionary<IXmlElement, IXmlElement> elementConnectionStore = new ConcurrentDictionary<IXmlElement, IXmlElement>();
        private readonly AllCustomElementSynchronisationService allCustomElementSynchronisationService = new AllCustomElementSynchronisationService();

        /// <summary>
        /// Gets the big table of all synchronised elements.
        /// </summary>
        /// <value>
        /// The element connection store.
        /// </value>
        public IDictionary<IXmlElement, IXmlElement> ElementConnectionStore 
        {
            get
            {
                return this.elementConnectionStore;
            }
        }

        private AllCustomElementSynchronisationService AllCustomElementSynchronisationService 
        {
            get
            {
                return this.allCustomElementSynchronisationService;
            }
        }

        /// <summary>
        /// Synchronises the current XML file to/with the Common Ground file.
        /// </summary>
        /// <param name="documentElement">The document element of the Common Ground XML file.</param>
        /// <param name="elementsTraversedInCommonGroundDocument">
        /// A list of recursive elements in the Common Ground file to traverse. This list is needed whenever left out or changed distinctive XML elements should be found in a deeper place in the Common Ground file structure.
        /// </param>
        /// <param name="currentElements">
        /// The elements to be compared with the work-in-progress Common Ground file. Usually filled with the single root element of the current XML file at the start.
        /// </param>
        /// <param name="result">The result table with what is needed or has changed.</param>
        public void SynchroniseToCommonGround(IXmlElement documentElement, List<IXmlElement> elementsTraversedInCommonGroundDocument, List<IXmlElement> currentElements, SynchroniseXmlResult result)
        {
            // A null or empty source list ends the call with nothing recorded.
            var currentElement = currentElements?.FirstOrDefault();
            if (currentElement == null)
            {
                return;
            }

            // Only proceed if all elements are of same name
            if (!currentElements.Concat(new List<IXmlElement> { documentElement }).All(e => string.Equals(e.Name, currentElements.FirstOrDefault().Name)))
            {
                return;
            }

            bool needsChanges = false;

            // AttributeMerger runs before any child is paired, and its boolean result is folded
            // into needsChanges.
            needsChanges |= new AttributeMerger().MergeAttributes(documentElement, currentElements, currentElement);

            var currentElementChildList = new XmlElementChildListCopy(documentElement);
            // Passes remove paired children from these lists, so a child claimed by one pass is no
            // longer offered to later, looser passes; the order of the passes decides which test
            // claims a child.
            var oldElementChildLists = currentElements.Select(e => new XmlElementChildListCopy(e)).ToList();

            // This pass adds nothing to needsChanges; it only reuses pairings already in the
            // connection store.
            COMPARE_ELEMENTS_WITHOUT_ATTRIBUTES_FIRST_SYNCHRONISE(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result);

            for (int i = 0; i < this.AllCustomElementSynchronisationService.RunsNeeded; i++)
            {
                // Custom runs only pair or import children and do not recurse; the lambda reads i
                // while each call runs, so each call sees its own run number.
                needsChanges |= COMPARE_ELEMENTS_WITHOUT_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result, (a, b) => string.Equals(a.Name, b.Name) && this.IS_MATCH_ELEMENT(a, b, i), onlyNewElementsNoSynchronisation: true);
            }

            // Passes run from strictest to loosest: exact deep match, near deep match,
            // name-and-attribute likeness, and finally the only element of that name under both
            // parents. An exact match is recursed into too, so the children of an element copied
            // whole are linked in the same synchronisation.
            needsChanges |= COMPARE_ELEMENTS_WITHOUT_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result, (a, b) => string.Equals(a.Name, b.Name) && IS_MATCH_ELEMENT(a, b));
            needsChanges |= COMPARE_ELEMENTS_WITHOUT_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result, (a, b) => string.Equals(a.Name, b.Name) && IS_ALMOST_MATCH_ELEMENT(a, b));
            needsChanges |= COMPARE_ELEMENTS_WITHOUT_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result, (a, b) => string.Equals(a.Name, b.Name) && IS_MATCH_ELEMENT_WITHOUT_DISTANCE_SORT(a, b));
            // Unlike the three tests above, this one does not exclude custom synchronisation
            // elements, so a custom element left unpaired by its runs can still be paired when it
            // is the only child of its name under both parents.
            needsChanges |= COMPARE_ELEMENTS_WITHOUT_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, oldElementChildLists, currentElementChildList, result, (a, b) => IS_ONLY_ELEMENT_WITH_SAME_NAME(a, b));

            // Deletion comes last so that every pass has had the chance to add Common Ground
            // children to the shared traversed list.
            needsChanges |= REMOVE_LEFTOVER_OR_CHANGED_CHILDREN(documentElement, elementsTraversedInCommonGroundDocument, result);

            MARK_DOCUMENT_CHANGED_IF_NECESSARY(needsChanges, documentElement, result);
        }

        /// <summary>
        /// Points every listed element at the given element, replacing any earlier link.
        /// </summary>
        internal void FILL_CONNECTION_STORE(IXmlElement existingSimilarElement, List<IXmlElement> elementsTraversedInCommonGroundDocument)
        {
            foreach (IXmlElement el in elementsTraversedInCommonGroundDocument)
            {
                this.elementConnectionStore[el] = existingSimilarElement;
            }
        }

        /// <summary>
        /// Both counts use oldElement's name, which equals the other name by the first condition;
        /// an element without a parent never qualifies.
        /// </summary>
        private static bool IS_ONLY_ELEMENT_WITH_SAME_NAME(IXmlElement oldElement, IXmlElement existingSimilarElement)
        {
            return string.Equals(oldElement.Name, existingSimilarElement.Name)
                && oldElement.Parent != null
                && existingSimilarElement.Parent != null
                && oldElement.Parent.Children.Count(e => string.Equals(e.Name, oldElement.Name)) == 1
                && existingSimilarElement.Parent.Children.Count(e => string.Equals(e.Name, oldElement.Name)) == 1;
        }

        private bool IS_MATCH_ELEMENT(IXmlElement oldElement, IXmlElement existingSimilarElement, int runNr)
        {
            return this.AllCustomElementSynchronisationService.IsMatch(oldElement, existingSimilarElement, runNr);
        }

        /// <summary>
        /// Exact match needs a deep distance below 0.0001 and never applies to a pair that a custom
        /// service claims.
        /// </summary>
        private bool IS_MATCH_ELEMENT(IXmlElement oldElement, IXmlElement existingSimilarElement)
        {
            return !this.AllCustomElementSynchronisationService.IsCustomSynchronisationElement(oldElement, existingSimilarElement) && Math.Abs(new XmlElementDistanceService().GetDeepDistance(oldElement, existingSimilarElement)) < 0.0001;
        }

        /// <summary>
        /// Near match works the same way but accepts a deep distance below 0.9.
        /// </summary>
        private bool IS_ALMOST_MATCH_ELEMENT(IXmlElement oldElement, IXmlElement existingSimilarElement)
        {
            return !this.AllCustomElementSynchronisationService.IsCustomSynchronisationElement(oldElement, existingSimilarElement) && Math.Abs(new XmlElementDistanceService().GetDeepDistance(oldElement, existingSimilarElement)) < 0.9;
        }

        /// <summary>
        /// Looks only at the two elements' own names and attributes, ignoring children; a matching
        /// score of at least 0.5 is enough.
        /// </summary>
        private bool IS_MATCH_ELEMENT_WITHOUT_DISTANCE_SORT(IXmlElement oldElement, IXmlElement existingSimilarElement)
        {
            return !this.AllCustomElementSynchronisationService.IsCustomSynchronisationElement(oldElement, existingSimilarElement) && new XmlElementDistanceService().GetDistance(oldElement, existingSimilarElement) >= 0.5;
        }

        /// <summary>
        /// A child of the first source is taken only if every source list still holds a child
        /// linked to the same Common Ground element. Those children and the shared target are
        /// removed from their lists so no later pass pairs them again, and the group is then always
        /// fully synchronised.
        /// </summary>
        private void COMPARE_ELEMENTS_WITHOUT_ATTRIBUTES_FIRST_SYNCHRONISE(IXmlElement documentElement, List<IXmlElement> elementsTraversedInCommonGroundDocument, List<XmlElementChildListCopy> oldElementChildLists, XmlElementChildListCopy currentElementChildList, SynchroniseXmlResult result)
        {
            // The caller's early return keeps the source lists non-empty here; the loop runs over
            // a snapshot because children are removed during it.
            foreach (var oldChild in oldElementChildLists.FirstOrDefault().Children.ToList())
            {
                if (ElementConnectionStore.ContainsKey(oldChild)
                        && oldElementChildLists.All(e => e.Children.Any(el => this.ElementConnectionStore.ContainsKey(el)
                            && this.ElementConnectionStore[el] == this.ElementConnectionStore[oldChild])))
                {
                    var secondCol = new List<IXmlElement>();
                    foreach (var el in oldElementChildLists)
                    {
                        var itemToRemove = el.Children.FirstOrDefault(e => this.ElementConnectionStore.ContainsKey(e) && this.ElementConnectionStore[e] == this.ElementConnectionStore[oldChild]);
                        secondCol.Add(itemToRemove);

                        // remove "seen" item so that it is not found again below
                        el.Children.Remove(itemToRemove);

                        // The target is added once per source list; repeats do no harm because the
                        // list is only tested with Contains.
                        elementsTraversedInCommonGroundDocument.Add(this.ElementConnectionStore[oldChild]);
                    }

                    currentElementChildList.Children.Remove(this.ElementConnectionStore[oldChild]);
                    this.SynchroniseToCommonGround(this.ElementConnectionStore[oldChild], elementsTraversedInCommonGroundDocument, secondCol, result);
                }
            }
        }

        /// <summary>
        /// Each child of the first source that every source list can match is given the first
        /// unclaimed Common Ground child that matches. If there is none, a deep clone is imported,
        /// appended and counted as a change. The first match in each source list is then linked to
        /// that target, recorded as traversed along with the target, and removed; the group is
        /// synchronised recursively unless onlyNewElementsNoSynchronisation is set.
        /// </summary>
        private bool COMPARE_ELEMENTS_WITHOUT_CHILDREN(IXmlElement documentElement, List<IXmlElement> elementsTraversedInCommonGroundDocument, List<XmlElementChildListCopy> oldElementChildLists, XmlElementChildListCopy currentElementChildList, SynchroniseXmlResult result, Func<IXmlElement, IXmlElement, bool> isMatchElement, bool onlyNewElementsNoSynchronisation = false)
        {
            bool needsChanges = false;
            foreach (var oldChild in oldElementChildLists.FirstOrDefault().Children.ToList())
            {
                if (oldElementChildLists.All(e => e.Children.Any(el => isMatchElement(el, oldChild))))
                {
                    IXmlElement existingSimilarElement = currentElementChildList.Children.FirstOrDefault(el => isMatchElement(el, oldChild));

                    if (existingSimilarElement == null)
                    {
                        needsChanges = true;
                        existingSimilarElement = documentElement.ImportNode(oldChild.CloneNode(true), true);
                        documentElement.AddChildElement(existingSimilarElement);
                    }
                    else
                    {
                        currentElementChildList.Children.Remove(existingSimilarElement);
                    }

                    this.ElementConnectionStore[oldChild] = existingSimilarElement;
                    elementsTraversedInCommonGroundDocument.Add(this.ElementConnectionStore[oldChild]);
                    var secondCol = new List<IXmlElement>();

                    // get similar element
                    foreach (var el in oldElementChildLists)
                    {
                        // Each source list gives its first match, which need not be oldChild
                        // itself when several children match.
                        var itemToRemove = el.Children.FirstOrDefault(e => isMatchElement(e, oldChild));
                        this.ElementConnectionStore[itemToRemove] = this.ElementConnectionStore[oldChild];
                        elementsTraversedInCommonGroundDocument.Add(this.ElementConnectionStore[oldChild]);
                        secondCol.Add(itemToRemove);
                        el.Children.Remove(itemToRemove);

                        elementsTraversedInCommonGroundDocument.Add(itemToRemove);
                    }

                    if (!onlyNewElementsNoSynchronisation)
                    {
                        this.SynchroniseToCommonGround(existingSimilarElement, elementsTraversedInCommonGroundDocument, secondCol, result);
                    }
                }
            }

            return needsChanges;
        }

        private bool REMOVE_LEFTOVER_OR_CHANGED_CHILDREN(IXmlElement documentElement, List<IXmlElement> elementsTraversedInCommonGroundDocument, SynchroniseXmlResult result)
        {
            bool needsChanges = false;
            // Only direct children are checked, against the traversed list of the whole recursion;
            // ToList takes a snapshot before removal.
            documentElement.Children.Where(e => !elementsTraversedInCommonGroundDocument.Contains(e)).ToList().ForEach(e =>
            {
                this.MARK_DOCUMENT_CHANGED_IF_NECESSARY(true, e, result);
                e.RemoveFromParent(false);
                needsChanges = true;
            });
            return needsChanges;
        }

        /// <summary>
        /// Records both the element and its parent, so a removed child also flags the element it
        /// was removed from.
        /// </summary>
        private void MARK_DOCUMENT_CHANGED_IF_NECESSARY(bool needsChanges, IXmlElement documentElement, SynchroniseXmlResult result)
        {
            if (needsChanges)
            {
                result.NeedsChanges.Add(documentElement);
                result.NeedsChanges.Add(documentElement?.Parent);
            }
        }
    }
}

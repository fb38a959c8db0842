/*
 * Decides whether the selected elements of an XML tree view may be moved up, down, to the top or
 * to the bottom, copied, cut or dropped, and carries out those moves and drops on the project's
 * XML model. Positions in the visible tree (IndexInParent) can differ from positions among the
 * underlying document element's children, and GetHiddenPositionAfterElement turns a tree position
 * into a list of candidate document positions that AreElementMoveable and MoveElementTo try in
 * turn. For a single selected element, each CanElementMove method tests the same target position
 * that the matching ExecuteElementMove method passes to MoveElementTo. DropElements first tries
 * the whole drop on a clone of the target and validates it, then deletes moved sources and adds
 * the elements to the live document. The class keeps no state of its own and reads everything from
 * the services passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
    /// <summary>
    /// Holds no fields; every method reads the current selection through the XmlTreeViewService it
    /// is given, so results follow the selection at call time.
    /// </summary>
    public class DropMoveService
    {
        /// <summary>
        /// Index 0 and also -1 count as top, so an element with no known position is never offered
        /// a move up or to the top.
        /// </summary>
        public bool IsElementTopElement(XmlTreeModelElement element)
        {
            return element.IndexInParent <= 0;
        }

        /// <summary>
        /// -1 also counts as bottom; otherwise only the last child, at index Count - 1, is bottom.
        /// Example: with 4 children, index 3 is bottom and index 2 is not.
        /// </summary>
        public bool IsElementBottomElement(XmlTreeModelElement element)
        {
            return element.IndexInParent == -1 ||
                   element.IndexInParent >= element.ParentElement.Children.Count - 1;
        }

        public bool CanElementMoveUp(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig)
        {
            // If this is a standalone project, add or move operations are disallowed.
            if (FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig)) return false;
            // && binds tighter than ||, so this rejects an empty selection, a multi-selection
            // whose items do not share parent and type, and any selection containing a top
            // element; a single top element never reaches AreElementMoveable.
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count == 0 ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count != 1 &&
                !xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Any(e => IsElementTopElement(e))) return false;
            // For a uniform multi-selection the answer rests only on IsPositionStrictlyIncreasing,
            // and no schema check through AreElementMoveable is made.
            if (xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() &&
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count > 1)
                return xmlTreeViewService.XmlTreeViewSelectionService.IsPositionStrictlyIncreasing();
            // A single element is tested for a place after IndexInParent - 2, the slot before its
            // previous sibling. Example: at index 3 the target is after index 1; at index 1 the
            // target is -1, the start of the parent.
            return AreElementMoveable(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.IndexInParent - 2);
        }

        public bool CanElementMoveDown(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig)
        {
            // If this is a standalone project, add or move operations are disallowed.
            if (FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig)) return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count == 0 ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count != 1 &&
                !xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Any(e => IsElementBottomElement(e))) return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() &&
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count > 1)
                return xmlTreeViewService.XmlTreeViewSelectionService.IsPositionStrictlyIncreasing();
            // The target is after IndexInParent + 1, past the next sibling. Example: an element at
            // index 2 is checked for a place after index 3.
            return AreElementMoveable(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.IndexInParent + 1);
        }

        public bool CanElementMoveTop(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig)
        {
            // If this is a standalone project, add or move operations are disallowed.
            if (FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig)) return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count == 0 ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count != 1 &&
                !xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Any(e => IsElementTopElement(e)))
                return false;
          
            if (xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() &&
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count > 1)
                return xmlTreeViewService.XmlTreeViewSelectionService.IsPositionStrictlyIncreasing();

            // -1 makes GetHiddenPositionAfterElement scan the parent's document children from
            // position 0.
            return AreElementMoveable(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement, -1);
        }

        public bool CanElementMoveBottom(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig)
        {
            // If this is a standalone project, add or move operations are disallowed.
            if (FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig)) return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count == 0 ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count != 1 &&
                !xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() ||
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Any(e => IsElementBottomElement(e)))
                return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.AreAllElementsInSameParentAndAreSameType() &&
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count > 1)
                return xmlTreeViewService.XmlTreeViewSelectionService.IsPositionStrictlyIncreasing();

            // Count - 1 targets the place after the last visible child of the first selected
            // element's parent.
            return AreElementMoveable(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement.Children
                    .Count - 1);
        }

        public async Task<int> MoveElementTo(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig,
            int toPosition, bool appendLastFirst, bool checkForLyName = false)
        {
            // The window is marked busy before the background work and cleared again before the
            // final schema validation call.
            DispatcherHelper.SetWindowBusyState(true);
            // The order of this list decides which element is placed first at the shared target;
            // up and top moves pass true and take the selection in reverse.
            var elements = appendLastFirst
                ? xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Reverse().ToList()
                : xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.ToList();
            await Task.Run(() =>
            {
                // Candidates come from the first selected element's parent and toPosition, so all
                // items share one target range; each item takes the first candidate CanMoveAfter
                // accepts, publishes DocumentChanged, and the break moves on to the next item,
                // while an item with no accepted candidate stays where it is.
                foreach (var selectedItem in elements)
                    foreach (var possiblePosition in GetHiddenPositionAfterElement(projectConfig,
                                 xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems
                                     .FirstOrDefault()!.ParentElement, toPosition))
                        if (projectConfig.XmlModel.CanMoveAfter(selectedItem.ParentElement.Element,
                                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems
                                    .Select(s => s.Element).ToList(), possiblePosition))
                        {
                            selectedItem.Element?.MoveInParent(possiblePosition, checkForLyName);
                            DispatcherHelper.PublishOnUiThreadSupportTesting(xmlTreeViewService.EventAggregator,
                                new Event(EventType.DocumentChanged, projectConfig));
                            break;
                        }
            });
            // The refresh runs once after all moves, on the parent of the first element in the
            // list, and expects that list to be non-empty.
            await elements.FirstOrDefault()!.ParentElement
                .RefreshElementAndValidateDocumentAsync(false, false, true, true);
            // AfterMoveElement carries the parent tree node and the moved XML elements in the
            // order they were processed.
            DispatcherHelper.PublishOnUiThreadSupportTesting(xmlTreeViewService.EventAggregator,
                new Event<Tuple<XmlTreeModelElement, List<IXmlElement>>>(
                    new Tuple<XmlTreeModelElement, List<IXmlElement>>(
                        elements.FirstOrDefault()!.ParentElement,
                        elements.Select(e => e.Element).ToList()), EventType.AfterMoveElement,
                    projectConfig));
            DispatcherHelper.SetWindowBusyState(false);
            await elements.FirstOrDefault()!.ValidateDocumentAgainstSchemaAsync(true);
            // Every completed call returns 0; this method has no other result code.
            return 0;
        }

        public async Task<int> ExecuteElementMoveUp(XmlTreeViewService xmlTreeViewService,
            IProjectConfiguration projectConfig)
        {
            // Orders by document position, takes the topmost selected element and targets two
            // slots before it, matching the single-element test in CanElementMoveUp. Example:
            // topmost at index 4 gives toPosition 2. The two true arguments reverse the processing
            // order and set checkForLyName.
            return await MoveElementTo(xmlTreeViewService, projectConfig,
                    xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.OrderBy(i => i.Element.GetPositionOfElementInParent())
                        .FirstOrDefault()!.IndexInParent - 2,
                    true, true)
                ;
        }

        public async Task<int> ExecuteElementMoveDown(XmlTreeViewService xmlTreeViewService,
            IProjectConfiguration projectConfig)
        {
            // Uses the lowest selected element (last by document position) plus one, so the block
            // lands after the sibling below it.
            return await MoveElementTo(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.OrderBy(i => i.Element.GetPositionOfElementInParent()).LastOrDefault()!
                    .IndexInParent + 1, false);
        }

        public async Task<int> ExecuteElementMoveTop(XmlTreeViewService xmlTreeViewService,
            IProjectConfiguration projectConfig)
        {
            // -1 places the selection at the start of the parent, processing items in reverse
            // order.
            return await MoveElementTo(xmlTreeViewService, projectConfig,
                -1, true);
        }

        public async Task<int> ExecuteElementMoveBottom(XmlTreeViewService xmlTreeViewService,
            IProjectConfiguration projectConfig)
        {
            // Targets the place after the last visible child of the first selected element's
            // parent; items are processed in selection order.
            return await MoveElementTo(xmlTreeViewService, projectConfig,
                xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.FirstOrDefault()!.ParentElement.Children.Count - 1,
                false, true);
        }

        public bool AreElementMoveable(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig,
            XmlTreeModelElement targetParent, int afterPosition)
        {
            // Works on the reduced selection rather than SelectedItems; an empty reduced selection
            // is never moveable.
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.Count == 0)
                return false;

            // Elements pass if they all share a name or, failing that, all share a parent; the
            // move is refused only when both checks fail.
            if (!projectConfig.XmlModel.AreElementsNameSame(xmlTreeViewService.XmlTreeViewSelectionService
                    .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                if (!projectConfig.XmlModel.AreElementsParentsSame(xmlTreeViewService.XmlTreeViewSelectionService
                        .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                    return false;

            var elements = xmlTreeViewService.XmlTreeViewSelectionService
                .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element).ToList();
            // True as soon as CanMoveAfter accepts any candidate position for the whole element
            // list together.
            return GetHiddenPositionAfterElement(projectConfig, targetParent, afterPosition).Any(p =>
                projectConfig.XmlModel.CanMoveAfter(targetParent.Element, elements, p));
        }

        /// <summary>
        /// Maps a position in the visible tree to positions among the target's document children,
        /// which can include children the tree does not show.
        /// </summary>
        public List<int> GetHiddenPositionAfterElement(IProjectConfiguration projectConfig,
            XmlTreeModelElement targetParent, int afterPosition)
        {
            // Visible children after afterPosition act as stop markers: the scan below ends at the
            // first document child that is one of them.
            var selectedElements = targetParent.Children.Where(c => c.IndexInParent > afterPosition)
                .Select(c => c.Element).ToList();
            var hiddenDocumentParentChildren = targetParent.Element.Children.ToList();
            // afterPosition itself is always the first candidate, followed by the document
            // positions found by the scan.
            var result = new List<int> { afterPosition };
            // Start index: -1 scans from 0, 0 starts at 1, anything else starts two past the
            // document index of the visible child at afterPosition - 1. Example: afterPosition 3
            // with visible child 2 at document index 5 starts the scan at 7.
            for (var i =
                     afterPosition < 0 ? 0 :
                     afterPosition == 0 ? 1 : hiddenDocumentParentChildren.IndexOf(targetParent.Children[afterPosition - 1].Element) + 2;
                 i < hiddenDocumentParentChildren.Count;
                 i++)
            {
                // Document positions not among the visible children after afterPosition are
                // collected until one of those is met. Example: with document children 7 and 8 not
                // shown and 9 visible, afterPosition 3 yields [3, 7, 8].
                if (!selectedElements.Contains(hiddenDocumentParentChildren[i]))
                    result.Add(i);
                else
                    break;
            }

            return result;
        }

        /// <summary>
        /// Applies the same name-or-parent rule as AreElementMoveable; a cut also needs every
        /// selected element to be deletable through DeleteService, while a copy needs nothing more.
        /// </summary>
        public bool CanElementsCopyCut(XmlTreeViewService xmlTreeViewService, IProjectConfiguration projectConfig,
            bool cut)
        {
            // If this is a standalone project, add or move operations are disallowed.
            if (FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig)) return false;
            if (xmlTreeViewService.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.Count == 0)
                return false;

            if (!projectConfig.XmlModel.AreElementsNameSame(xmlTreeViewService.XmlTreeViewSelectionService
                    .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                if (!projectConfig.XmlModel.AreElementsParentsSame(xmlTreeViewService.XmlTreeViewSelectionService
                        .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                    return false;

            if (cut)
                if (!new DeleteService().AreAllSelectedElementsDeletable(xmlTreeViewService, projectConfig))
                    return false;


            return true;
        }


        internal async Task<int> DropElements(XmlTreeViewService xmlTreeViewService, IEventAggregator sourceEventAggregator,
            IProjectConfiguration projectConfig, XmlTreeViewModel sourceTreeViewModel,
            XmlTreeModelElement targetParentElement,
            int insertBefore, bool copy = false)
        {
            // Reference comparison of the two event aggregators is what separates a drop within
            // one project from a drop between projects.
            var isSameProject = xmlTreeViewService.EventAggregator == sourceEventAggregator;
            // The source tree's reduced selection is taken in document order, so elements are
            // added at the target in the order they had.
            var elementsToMove = sourceTreeViewModel.XmlTreeViewService.XmlTreeViewSelectionService
                .SelectedItemsReducedParentToDeleteCopyMove.OrderBy(e => e?.Element.GetPositionOfElementInParent()).ToList();
            // Result codes: 0 for a completed drop, 1 when nothing is selected or the drop is
            // refused or stops partway.
            if (CollectionHelper.IsEmpty(elementsToMove)) return 1;
            // The busy indicator is scoped to this using block and ends once the background task
            // returns.
            using (WindowBusyIndicator.Busy())
            {

                return await Task.Run(async () =>
                {
                    // Between projects the copy flag is not consulted: the source selection is
                    // turned into copy text and pasted into the target, and this branch deletes
                    // nothing in the source.
                    if (!isSameProject)
                    {

                        // Copy to another project, paste
                        DispatcherHelper.SetWindowBusyState(true);
                        // Paste receives the target tree's current selection and the target
                        // parent, and its Task is waited on synchronously inside this background
                        // task.
                        new CutCopyPasteService().PasteElement(xmlTreeViewService.ConfigurationProfile, xmlTreeViewService.EventAggregator, xmlTreeViewService.NotificationService,
                            xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.ToList(),
                            projectConfig, targetParentElement,
                            new CutCopyPasteService().GetCopyElementText(
                                sourceTreeViewModel.XmlTreeViewService,
                                xmlTreeViewService.ConfigurationProfile,
                                sourceTreeViewModel.ProjectConfig, true)).Wait();
                        return 0;
                    }

                    //Same project
                    if (!copy)
                        //Move (Delete) only if the elements can be removed
                        foreach (var parentElement in elementsToMove.Select(e => e.ParentElement).Distinct())
                            if (targetParentElement != parentElement)
                            {
                                // On a move, every source parent other than the target must allow
                                // its moved children to be deleted; this runs before any change,
                                // so a refusal returns 1 with the document untouched.
                                var elementsToCheck = elementsToMove.Where(e => e.ParentElement == parentElement)
                                    .ToList();
                                if (!new DeleteService().AreElementsDeletable(xmlTreeViewService,
                                        sourceTreeViewModel.ProjectConfig, elementsToCheck))
                                    return 1;
                            }

                    // Moved elements that already sit under the target parent; on a move they are
                    // passed to the clone below.
                    var selectedElements = elementsToMove.Where(e => e.ParentElement == targetParentElement)
                        .ToList();
                    // The first pass works on a clone of the target element rather than the live
                    // document; a move passes the elements already under the target, a copy passes
                    // an empty list.
                    var targetChildren = targetParentElement.Element.GetCloneWithoutChildElements(
                        copy
                            ? []
                            : selectedElements.Select(e => e.Element).ToList());
                    // Counts how many elements CanCopyAfter has placed relative to insertBefore,
                    // starting at 1, so each next element is offered the slot after the previous
                    // one.
                    var elementsAtTargetForeach = 1;
                    // All trial, delete and add steps below run inside one history group.
                    using (xmlTreeViewService.XmlElementHistoryService.Group("Move xml elements"))
                    {

                        foreach (var element in elementsToMove)
                        {
                            // insertBefore of -1 means there is no drop point, so each element
                            // takes the position GetAddablePosition offers for its name.
                            int? possiblePosition = insertBefore != -1
                                ? projectConfig.XmlModel.CanCopyAfter(targetChildren, targetParentElement.Element,
                                    element.Element,
                                    insertBefore, elementsAtTargetForeach)
                                : null;
                            if (possiblePosition != null)
                                elementsAtTargetForeach++;
                            // ReSharper disable once PossibleInvalidOperationException
                            possiblePosition ??= projectConfig.XmlModel.GetAddablePosition(targetChildren,
                                targetParentElement.Element, element.Element.Name, true);
                            // If neither route yields a position the drop stops with 1; by then
                            // only the clone has been changed.
                            if (possiblePosition == null)
                            {
                                DispatcherHelper.SetWindowBusyState(false);
                                return 1;
                            }

                            // Adds a new element of the same name, with a generated id, to the
                            // clone so the combined children can be checked before any real
                            // change.
                            projectConfig.XmlModel.AddElementToParent(element.Element.Name,
                                targetChildren, possiblePosition.Value, false, BralemexSchema.GetNewGeneratedId, true);
                        }

                        // The clone is validated by its sub-elements before the live document is
                        // touched; a failure returns 1.
                        if (!projectConfig.XmlModel.IsElementValidBySubElements(targetChildren,
                                targetParentElement.Element, true)) return 1;
                        if (!copy)
                        {
                            // On a move, each source parent's elements are deleted through
                            // DeleteService using the source aggregator and the source project.
                            foreach (var parentElement in elementsToMove.Select(e => e.ParentElement).Distinct())
                            {
                                var elementsToCheck = elementsToMove.Where(e => e.ParentElement == parentElement)
                                    .ToList();
                                elementsToCheck.Distinct().ToList().ForEach(e =>
                                {
                                    // Deleting a sibling that sits before the drop point in the
                                    // same parent shifts later positions down by one, so
                                    // insertBefore is lowered to match. Example: insertBefore 5
                                    // with moved siblings at 1 and 3 becomes 3.
                                    if (e.Element.GetPositionOfElementInParent() < insertBefore &&
                                        parentElement.Element == targetParentElement.Element)

                                        insertBefore--;
                                });
                                new DeleteService()
                                    .DeleteElements(xmlTreeViewService, sourceEventAggregator, sourceTreeViewModel.ProjectConfig,
                                        elementsToCheck.ToHashSet())
                                    .Wait();
                            }
                        }


                        // The second pass repeats the placement on the live target element, with
                        // the counter reset so positions follow the same sequence as the trial.
                        elementsAtTargetForeach = 1;
                        var droppedElements = new List<IXmlElement>();
                        foreach (var element in elementsToMove)
                        {
                            int? possiblePosition = insertBefore != -1
                                ? projectConfig.XmlModel.CanCopyAfter(targetParentElement.Element,
                                    targetParentElement.Element,
                                    element.Element,
                                    insertBefore, elementsAtTargetForeach)
                                : null;

                            if (possiblePosition != null)
                                elementsAtTargetForeach++;
                            possiblePosition ??= projectConfig.XmlModel.GetAddablePosition(
                                targetParentElement.Element,
                                targetParentElement.Element, element.Element.Name, true);
                            // This will reorder because the element is already added above if move.
                            // If copy is enabled, then add it a second time
                            IXmlElement? droppedElement = projectConfig.XmlModel.AddForeignDocumentElementToParent(
                                element.Element, targetParentElement.Element,
                                // ReSharper disable once PossibleInvalidOperationException
                                possiblePosition.Value, copy || !isSameProject,
                                BralemexSchema.GetNewGeneratedId);
                            // Dropped elements are collected for the AfterDropElement event and
                            // added as tree children at the position the document used.
                            droppedElements.Add(droppedElement);
                            targetParentElement.AddChildElement(droppedElement, possiblePosition.Value);
                        }

                        // Refresh and background schema validation run once after all elements
                        // have been added.
                        await targetParentElement.RefreshElementAndValidateDocumentAsync(false, false, false, true);
                        Common.RequestBackgroundSchemaValidation(xmlTreeViewService.NotificationService, xmlTreeViewService.ConfigurationProfile,
                            projectConfig);
                        // AfterDropElement is sent with the target's own parent node, not the
                        // target, together with the dropped elements.
                        DispatcherHelper.PublishOnUiThreadSupportTesting(xmlTreeViewService.EventAggregator,
                            new Event<Tuple<XmlTreeModelElement, List<IXmlElement>>>(
                                new Tuple<XmlTreeModelElement, List<IXmlElement>>(
                                    targetParentElement.ParentElement, droppedElements), EventType.AfterDropElement,
                                projectConfig));
                        DispatcherHelper.PublishOnUiThreadSupportTesting(xmlTreeViewService.EventAggregator,
                            new Event(EventType.DocumentChanged, projectConfig));
                    }
                    // Since isSameProject means both aggregators are the same object, a move
                    // publishes DocumentChanged to it a second time here.
                    if (isSameProject && !copy)
                    {
                        DispatcherHelper.PublishOnUiThreadSupportTesting(sourceEventAggregator,
                            new Event(EventType.DocumentChanged, projectConfig));
                    }
                    // Reached only when both passes and all deletions have completed.
                    return 0;
                });
            }
        }

        internal bool CanDropElements(IProjectConfiguration projectConfig,
            XmlTreeViewService sourceTreeViewService,
            XmlTreeModelElement targetElement)
        {
            // Any source item without a parent or disabled, or a missing or disabled target,
            // blocks the drop before the schema is consulted.
            if (sourceTreeViewService.XmlTreeViewSelectionService
                    .SelectedItemsReducedParentToDeleteCopyMove.Any(e => e.ParentElement == null || !e.IsEnabled) ||
                targetElement == null || !targetElement.IsEnabled)
                return false;

            var standaloneAndIsCommonGround =
                FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 &&
                CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig);
            if (standaloneAndIsCommonGround)
                return false;

            // The target's schema definition is required; a node without one accepts no drop.
            var schemaElement = projectConfig.XsdModel.GetSchemaElementFromNode(targetElement.Element);
            if (schemaElement == null)
                return false;

            // Same rule as elsewhere: shared names or shared parents are enough.
            if (!projectConfig.XmlModel
                    .AreElementsNameSame(sourceTreeViewService.XmlTreeViewSelectionService
                        .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                if (!projectConfig.XmlModel
                        .AreElementsParentsSame(sourceTreeViewService.XmlTreeViewSelectionService
                            .SelectedItemsReducedParentToDeleteCopyMove.Select(e => e.Element)))
                    return false;


            // Every selected element name must appear among the schema's possible children of the
            // target; All over an empty selection is true, so this step alone does not reject an
            // empty selection.
            var validChildNames = schemaElement.PossibleChildren.Select(c => c.Name).ToList();
            return sourceTreeViewService.XmlTreeViewSelectionService
                .SelectedItemsReducedParentToDeleteCopyMove
                .All(si => validChildNames.Contains(si.Element.Name));
        }
    }
}

/*
 * Checks whether tree elements may be deleted and carries out the deletion together with the
 * schema-driven cleanup around it. The deletability checks pass the underlying XML elements to the
 * project's schema object. ExecuteDeleteElementsCommonParent and the context-menu delete both go
 * through ExecuteDeleteElement, which asks for confirmation and adds the extra elements the schema
 * wants removed. It then looks for references and may show the references dialog before handing
 * the final set to DeleteElements. DeleteElements removes the elements on a background task,
 * refreshes the affected parents and publishes tree events. The return value 0 means a delete ran
 * and 1 means nothing was deleted.
 */
using Caliburn.Micro;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
    public class DeleteService
    {
        /// <summary>
        /// Uses the reduced selection and passes false, so the filter root is not excluded here and
        /// only the schema check decides.
        /// </summary>
        public bool AreAllSelectedElementsDeletable(XmlTreeViewService service, IProjectConfiguration projectConfig)
        {
            return AreElementsDeletable(
                service,
                projectConfig,
                service.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.ToList(),
                false
            );
        }

        /// <summary>
        /// The filter-root guard applies only when dontDeleteRoot is true. Otherwise the result
        /// comes entirely from the schema's check on the wrapped XML elements, including their
        /// resources.
        /// </summary>
        public bool AreElementsDeletable(XmlTreeViewService service, IProjectConfiguration projectConfig, List<XmlTreeModelElement> elements,
            bool dontDeleteRoot = false)
        {
            if (dontDeleteRoot && elements.Any(e => e == service.XmlTreeViewSelectionService.ElementFilterRootElement))
            {
                return false;
            }
            return projectConfig.BralemexSchema.AreElementsDeleteableWithResources(
                projectConfig.XmlModel,
                elements.Select(e => e.Element).ToList()
            );
        }

        /// <summary>
        /// Offers "delete with parent" only when the selection is exactly every child of one
        /// parent. Example: if a parent has 3 children and all 3 are selected, the parent itself is
        /// tested for deletability. If only 2 are selected, the result is false.
        /// </summary>
        internal bool CanDeleteElementWithParent(XmlTreeViewService service, IProjectConfiguration projectConfig)
        {
            if (projectConfig.IsBralemexProjectConfiguration == false)
            {
                return false;
            }
            var selectedItems = service.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.ToList();

            // an element which is child (can not be root) is selected
            if (selectedItems.Count == 0 || selectedItems.FirstOrDefault().ParentElement == null)
            {
                return false;
            }

            // The selection is known to be non-empty here, so the first item and its parent exist.
            var parent = selectedItems.FirstOrDefault().ParentElement.Element;

            // all elements have the same parent
            if (selectedItems.Count(e => e.ParentElement == null || e.ParentElement.Element != parent) > 0)
            {
                return false;
            }

            // and childs = selectedItems so parent can be deleted

            var be = selectedItems.FirstOrDefault();

            if(be.ParentElement != null)
            {
                // The selection is a hash set and every item shares this parent, so equal counts
                // mean every child of the parent's XML element is selected.
                if(be.ParentElement.Element.Children.Count() == selectedItems.Count)
                {
                    return AreElementsDeletable(service, projectConfig, new List<XmlTreeModelElement> { be.ParentElement }, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the parent of the first selected item. Passing alwaysAsk forces the confirmation
        /// even for a single parent without children. Returns 1 when nothing is selected or the
        /// item has no parent.
        /// </summary>
        public async Task<int> ExecuteDeleteElementsCommonParent(XmlTreeViewService service, IProjectConfiguration projectConfig, object parameter = null, bool mock = false)
        {
            var deleteParent = service.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.FirstOrDefault();

            if (deleteParent != null && deleteParent.ParentElement != null)
            {
                return await
                    ExecuteDeleteElement(service, projectConfig, parameter, mock, new HashSet<XmlTreeModelElement> { deleteParent.ParentElement }, true);
            }
            return 1;
        }

        /// <summary>
        /// Returns 1 when nothing was deleted: an empty set, a declined confirmation or a cancelled
        /// references dialog. Returns 0 after DeleteElements has run.
        /// </summary>
        public async Task<int> ExecuteDeleteElement(XmlTreeViewService service, IProjectConfiguration projectConfig, object parameter = null,
            bool mock = false, HashSet<XmlTreeModelElement> currentElementsToDelete = null, bool alwaysAsk = false)
        {
            // null == tree view selection else for example delete element with parent...
            if (currentElementsToDelete == null)
            {
                currentElementsToDelete = service.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove;
            }
            if (currentElementsToDelete.IsEmpty())
            {
                return 1;
            }
            // A single element without children is deleted without asking. Several elements, an
            // element with children, or alwaysAsk all trigger a Yes/No dialog.
            if (alwaysAsk || currentElementsToDelete.Count > 1 || currentElementsToDelete.Count == 1 && currentElementsToDelete.FirstOrDefault().Children.Count > 0)
            {
                if (service.MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, 
                    GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REALLY")) == false)
                {
                    return 1;
                }
            }

            DispatcherHelper.SetWindowBusyState(true, true);

            // The tree root of the first element is used to find the tree nodes for the extra XML
            // elements the schema adds below.
            var rootElement = currentElementsToDelete.FirstOrDefault().RootElement;

            // E.g. datasources.service = true select ResourceReference
            // child node -> datasource.xml -> include server -> datasource -> selection column -> column

            // scenario two elements deleteable, one element not, but with child
            // calculateElementDeleteable considers that all removable elements are selected
            // so delete for element not deleteable is not called and child node deleted
            // so select child node of not deleted element too
            currentElementsToDelete.ToList().ForEach(e =>
            {
                // The outer ToList snapshots the set, because new elements are added to it inside
                // this loop. Enumerating the set while adding to it would throw.
                projectConfig.BralemexSchema.GetElementToDeleteWithBralemexSpecificToDelete(projectConfig.XmlModel, e.Element, true)
                .ToList().ForEach(el =>
                {
                    if (!currentElementsToDelete.Select(ex => ex.Element).Contains(el))
                    {
                        var element = rootElement.SearchXmlTreeModelElementByXmlElement(el, false, true);
                        currentElementsToDelete.Add(element);
                    }
                });
            });

            DispatcherHelper.SetWindowBusyState(true, true);

            // The XML elements being deleted are passed along, so the check concerns references
            // that point into this deletion set.
            bool hasReferences = currentElementsToDelete.Any(de => 
            de.CalculateHasReferencesOrChildReferences(currentElementsToDelete.Select(e => e.Element).ToHashSet()));

            // Busy state is cleared before the optional references dialog so the user can interact
            // with it.
            DispatcherHelper.SetWindowBusyState(false, true);

            // The attribute edits and the element removals are recorded inside this one named
            // history group.
            using (service.XmlElementHistoryService.Group("Deleting Xml Elements + references"))
            {
                if (hasReferences)
                {
                    // The Init task is awaited only in mock mode.
                    if (!mock)
                        service.DeleteReferencesViewModel.Init(currentElementsToDelete);
                    else
                        await service.DeleteReferencesViewModel.Init(currentElementsToDelete);

                    // When the view model is not a window, no dialog is shown and its Result is
                    // read as is.
                    if (service.DeleteReferencesViewModel.IsWindow)
                    {
                        await service.WindowManager.ShowDialogAsync(service.DeleteReferencesViewModel);
                    }
                    // Cancelling returns 1 before anything is removed. The using block still
                    // closes the history group.
                    if (!service.DeleteReferencesViewModel.Result)
                    {
                        DispatcherHelper.SetWindowBusyState(false, true);
                        return 1;
                    }
                    // element deleted updates also attributes of same element so update attributes first
                    // so selected element can be still found in tree model
                    var changedAttributes = service.DeleteReferencesViewModel.ChangedAttributes;
                    // The dialog's final list replaces the working set, so the dialog decides
                    // which elements are actually deleted.
                    currentElementsToDelete = service.DeleteReferencesViewModel.ElementsToDelete.ToHashSet();
                    service.DeleteReferencesViewModel.AttributesToDelete.ForEach(a =>
                    {
                        // Each tuple pairs a tree element with the name of the attribute removed
                        // from its XML element.
                        a.Item1.Element.RemoveAttribute(a.Item2);
                    });
                    changedAttributes.ForEach(a =>
                    {
                        a.Item1.Value = a.Item2;
                    });
                }
                // Uses the default flags, so schema validation, selection events and
                // schema-specific removal all run.
                await DeleteElements(service, service.EventAggregator, projectConfig, currentElementsToDelete);
            }
            DispatcherHelper.SetWindowBusyState(false, true);
            return 0;
        }

        /// <summary>
        /// Does nothing for an empty set. Otherwise all work runs in Task.Run, and UI events are
        /// published through the dispatcher helper.
        /// </summary>
        public async Task DeleteElements(XmlTreeViewService treeViewService,IEventAggregator source, IProjectConfiguration projectConfig, 
            HashSet<XmlTreeModelElement> currentElementsToDelete,
            bool validateAgainstSchemaRefreshSelection = true, bool removeBralemexSpecific = true)
        {
            if (currentElementsToDelete.IsEmpty())
            {
                return;
            }
            using (treeViewService.XmlElementHistoryService.Group("Deleting Elements"))
            {
                DispatcherHelper.SetWindowBusyState(true, true);

                await Task.Run(async () => {
                // Captured before removal: the first element's parent is published later as the
                // anchor for selecting the next item.
                var selectNext = currentElementsToDelete.FirstOrDefault()?.ParentElement;
                // Paths are read before removal and later sent with the selection-reset event.
                var paths = currentElementsToDelete.Select(e => e.Element.PathStringWithSlashes).ToList();
                // delete
                currentElementsToDelete.Where(x => x.ParentElement != null).ToList().ForEach(e =>
                {
                    // Elements without a tree parent are not removed from the tree here, but they
                    // still go through the schema removal below.
                    e.ParentElement.RemoveChildElement(e);
                });
                // refresh
                // parentsToRefresh = parents directly below the ones deleted + the parents of those
                var bralemexParentToRefresh = currentElementsToDelete.Select(c => c.ParentElement)
        .Where(c => c != null).ToHashSet();

                // These are XML elements returned by the schema removal, so each must be found in
                // the tree before it can be refreshed.
                var parentsToRefresh = new HashSet<IXmlElement>();
                currentElementsToDelete.ToList().ForEach(e =>
                {
                    // Each deleted element is also removed on the schema side, and the XML parents
                    // that need refreshing are collected. Duplicates collapse in the set.
                    projectConfig.BralemexSchema.RemoveElementFromParentBralemexSpecificReturnParentToRefresh(
                        projectConfig.XmlModel, e.Element, removeBralemexSpecific
                        ).ToList().ForEach(p => parentsToRefresh.Add(p));
                });

                XmlTreeModelElement anElement = null;

                // Refreshes each direct tree parent of a deleted element. anElement keeps the last
                // refreshed node for the final validation.
                foreach (var element in bralemexParentToRefresh)
                {
                    await element.RefreshElementAndValidateDocumentAsync(false, false, false, true, false);
                    anElement = element;
                }

                // Skips XML parents that were already refreshed as direct parents in the previous
                // loop.
                foreach (var p in parentsToRefresh
                    .Where(p => !currentElementsToDelete.Select(e => e.ParentElement).Where(e => e != null).Distinct().ToList()
                        .Select(pa => pa.Element).Contains(p))
                    .ToList())
                    {
                        // The lookup starts at the filter root. Parents it does not find are
                        // skipped.
                        var pe = treeViewService.XmlTreeViewSelectionService.ElementFilterRootElement.SearchXmlTreeModelElementByXmlElement(p, false, false);

                        if(pe != null)
                        {
                            await pe.RefreshElementAndValidateDocumentAsync(false, false, true, true, false);
                            anElement = pe;
                        }
                    }


                // The update and select-next events are sent only when validation is requested.
                // The selection reset with the old paths is always sent.
                if (validateAgainstSchemaRefreshSelection)
                {
                    DispatcherHelper.PublishOnUiThreadSupportTesting(source, new Event(EventType.PROJECT_CONFIG_TREE_PROJECT_CONFIG_UPDATE, projectConfig));
                    // select next element in tree view
                    DispatcherHelper.PublishOnUiThreadSupportTesting(source, new Event<XmlTreeModelElement>(selectNext, EventType.PROJECT_CONFIG_TREE_SELECT_NEXT_ITEM_ON_ELEMENT_REMOVED, projectConfig));
                }
                DispatcherHelper.PublishOnUiThreadSupportTesting(source,
                    new Event<List<string>>(paths, EventType.PROJECT_CONFIG_TREE_PROJECT_CONFIG_SELECTION_RESET, projectConfig));
                DispatcherHelper.SetWindowBusyState(false, true);

                if (validateAgainstSchemaRefreshSelection)
                {
                    // Validation of the whole document runs through the last refreshed element,
                    // after busy state has been cleared.
                    await anElement.ValidateDocumentAgainstSchemaAsync(true);
                }
                });
            }
        }
    }
}

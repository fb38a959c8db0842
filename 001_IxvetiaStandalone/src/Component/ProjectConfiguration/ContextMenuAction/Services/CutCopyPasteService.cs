/*
 * Copies, cuts and pastes project XML tree elements through the system clipboard as plain text.
 * Copying writes a hash of the project path and a paste marker. It then writes, for each selected
 * element, its XML plus optional blocks for its map-service-reference ancestry and for elements
 * its key attributes point to outside the selection. Pasting strips carriage returns, compares the
 * leading hash with the current project, parses the blocks, checks positions against a clone of
 * the target, then inserts with renewed ids. From another project, reference attributes are
 * re-linked by matching name signatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XmlModel.Model;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services
{
    /// <summary>
    /// Holds no instance fields, only static marker strings; every call receives the project,
    /// selection and services as arguments.
    /// </summary>
    public class CutCopyPasteService
    {
        /// <summary>
        /// check if cut, copy or paste actions are enabled
        /// </summary>
        /// <param name="allSelectedItems"></param>
        /// <param name="projectConfig"></param>
        /// <returns></returns>
        public bool CanClipboardPaste(List<XmlTreeModelElement> allSelectedItems, IProjectConfiguration projectConfig, string clipboardText = null)
        {
            // When this flag is set, a common-ground project configuration refuses paste outright,
            // before the clipboard is read.
            if(FeatureFlags.IsOpenMultiProjectDisabledAddOrMoveElements0047445 && Ixvetia.XmlModel.XmlCommonGround.CommonGroundProjectConfiguration.IsCommonGroundProjectConfiguration(projectConfig))
            {
                return false;
            }
            // Paste needs exactly one selected node as its target; an empty selection or several
            // selected nodes give false.
            if(allSelectedItems.Count == 1)
            {
                if(clipboardText != null)
                {
                    // A caller-supplied text is checked instead of the system clipboard; null
                    // means the clipboard itself is read.
                    return clipboardText.Contains(_PASTE_IDENTIFIER);
                }
                else
                {
                    // Only the presence of the paste marker is checked here; the hash in front of
                    // it decides later whether the source is the same project.
                    return System.Windows.Clipboard.GetText().Contains(_PASTE_IDENTIFIER); // in multiproject we have the "target project hash sum" as text
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 1 without pasting on an empty selection; otherwise pastes into the first
        /// selected node, reading the system clipboard. The result is 0 when the paste routine
        /// reached its end and 1 when it stopped early or failed.
        /// </summary>
        public async Task<int> ExecutePasteElement(ConfigurationProfile configurationProfile, IEventAggregator eventAggregator,
            INotificationService notificationService, List<XmlTreeModelElement> allSelectedItems, IProjectConfiguration projectConfig,
            object parameter = null)
        {
            if(allSelectedItems.IsEmpty())
            {
                return 1;
            }
            return await PasteElement(configurationProfile, eventAggregator, notificationService, allSelectedItems, projectConfig, allSelectedItems.FirstOrDefault());
        }

        /// <summary>
        /// Paste cut or copy element from clipboard to target element
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="notificationService"></param>
        /// <param name="allSelectedItems"></param>
        /// <param name="projectConfig"></param>
        /// <param name="target"></param>
        public async Task<int> PasteElement(ConfigurationProfile configurationProfile, IEventAggregator eventAggregator, INotificationService notificationService, List<XmlTreeModelElement> allSelectedItems, IProjectConfiguration projectConfig, XmlTreeModelElement target, string clipboardText = null)
        {
#pragma warning disable VSTHRD110 // async method
            // Every early stop returns 1. Exceptions that escape the background work land in the
            // catch below, which clears the busy state and shows the message of the inner
            // exception when there is one.
            try
            {
                if(!CanClipboardPaste(allSelectedItems, projectConfig, clipboardText))
                {
                    return 1;
                }

                // Carriage returns are removed so that markers ending in a bare line feed still
                // match when the clipboard text comes back with CRLF line endings.
                string clipBoard = clipboardText == null? System.Windows.Clipboard.GetText().Replace("\r", "") : clipboardText.Replace("\r", "");

                
                // The text before the first paste marker is the project hash written at copy time;
                // copying from and pasting into the same project file gives equal hashes, so
                // isSameProject is true and carried references are neither renamed nor restored.
                bool isSameProject = clipBoard.Split(new string[] { _PASTE_IDENTIFIER }, StringSplitOptions.RemoveEmptyEntries)[0].Equals(new CryptoFacade().GetHashSum(projectConfig.AbsolutePath));
                // Set by the second loop when the layer grouping chain was resolved, so the
                // refresh afterwards walks up to the map service reference.
                bool targetIsMapReference = false;

                // The work runs on a thread-pool thread; tree refreshes and events are marshalled
                // back through DispatcherHelper.
                return await Task.Run(() =>
                {
                    DispatcherHelper.SetWindowBusyState(true);

                    // we should make clone of target element to prevent automatical adding subtree of target (SYNDEV-603)
                    var targetElement = target?.Element.CloneNodeAndNextChilds(null, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE);

                    // Each entry holds one pasted root element plus its parsed reference blocks,
                    // in the order they were copied.
                    var pasteInformation = GetElementsWithReferencesFromClipboard(notificationService, clipBoard);

                    // Maps each real parent to the elements inserted under it, so one
                    // ElementsAreAdded event per parent can be published afterwards.
                    var refreshActionLow = new Dictionary<IXmlElement, List<IXmlElement>>();

                    try
                    {
                        // First pass: each element is inserted into the clone of the target to
                        // find out whether it has a valid position. Any failure returns 1 here, so
                        // the second loop, which writes into target.Element, never runs.
                        foreach(var pasteInformationElement in pasteInformation)
                        {
                            var parentElement = targetElement;
                            // Only for a same-project paste whose element needs a layer grouping
                            // parent is the grouping chain below the map service reference
                            // resolved.
                            if(BralemexSchemaElementService.IsParentLayerGrouping(targetElement, pasteInformationElement._Element._Element) && isSameProject)
                            {
                                if(string.Equals(target.Element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
                                {
                                    // we should insert these elements to the new layer grouping directly below mapservice-reference like it was.
                                    var layerGrouping = target.Children.FirstOrDefault(x => string.Equals(x?.Element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING));
                                    if(layerGrouping != null)
                                    {                                
                                        // When the chosen node is the map service reference itself
                                        // and it already has a layer grouping child, the whole
                                        // paste is started again with that child as target, and
                                        // this run stops with 1.
                                        DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => PasteElement(configurationProfile, eventAggregator, notificationService, allSelectedItems, projectConfig, layerGrouping, clipboardText));
                                        return 1;
                                    }
                                }
                                // Resolves or creates the grouping chain that mirrors the copied
                                // element's original position; null means no map-service block was
                                // carried or the chain could not be built.
                                parentElement = MakeLayerStructurePastingLayers(projectConfig, pasteInformationElement, parentElement);
                                if(parentElement == null)
                                {
                                    DispatcherHelper.SetWindowBusyState(false);
                                    notificationService.ShowNotificationByMessageKey(NotificationType.Error, "PROJECTTREEVIEW_CONTEXTMENU_PASTE_FAILED_PASTING_LAYERS");
                                    return 1;
                                }
                            }

                            // Asks which child names the parent accepts and the position each
                            // would get, relative to the target element.
                            var possiblePositions = projectConfig.XmlModel.GetAddablePosition(parentElement, target.Element);

                            // if target element has no parent or target element cannot be parent of pasted element stop executing
                            if(possiblePositions == null || !possiblePositions.ContainsKey(pasteInformationElement._Element._Element.Name))
                            {
                                DispatcherHelper.SetWindowBusyState(false);
                                notificationService.ShowNotificationByMessageKey(NotificationType.Error, "PROJECTTREEVIEW_CONTEXTMENU_PASTE_FAILED_POSITION");
                                return 1;
                            }

                            // The position from the dictionary is the index used for insertion; a
                            // name missing from it was already rejected above.
                            int positionInParent = possiblePositions[pasteInformationElement._Element._Element.Name];

                            projectConfig.XmlModel.AddForeignDocumentElementToParent(pasteInformationElement._Element._Element, parentElement, positionInParent, true, BralemexSchema.GetNewGeneratedId);
                        }

                        // Second pass: the real insert into target.Element, repeating the grouping
                        // resolution against the live tree only when the project type is Unknown.
                        foreach(var pasteInformationElement in pasteInformation)
                        {
                            var parentElement = target.Element;
                            if(projectConfig.ProjectconfigurationType == ProjectconfigurationType.Unknown
                                && BralemexSchemaElementService.IsParentLayerGrouping(parentElement, pasteInformationElement._Element._Element)
                                && isSameProject)
                            {
                                targetIsMapReference = true;

                                parentElement = MakeLayerStructurePastingLayers(projectConfig, pasteInformationElement, parentElement);
                            }

                            // Ids are made unique over the pasted element and, from another
                            // project, its carried references together, so a ref attribute pointing
                            // into either one follows the renamed id. Within the same project the
                            // references are not pasted, so their ids and the refs to them stay.
                            var elementsToChange = new List<IXmlElement>
                                    {
                                        pasteInformationElement._Element._Element
                                    }.Concat(isSameProject ? Enumerable.Empty<IXmlElement>() : pasteInformationElement._References.Select(r => r._Element)).ToList();
                            ChangeNotUniqueIds(projectConfig.XmlModel, pasteInformationElement._Element._Element, elementsToChange);
                            if(!isSameProject)
                            {
                                pasteInformationElement._References.ForEach(r => ChangeNotUniqueIds(projectConfig.XmlModel, r._Element, elementsToChange));
                            }

                            // The position is looked up again on the live parent; a name the
                            // parent does not accept throws on the dictionary lookup, which the
                            // catch below reports.
                            var element = projectConfig.XmlModel.AddForeignDocumentElementToParent(pasteInformationElement._Element._Element, parentElement, projectConfig.XmlModel.GetAddablePosition(parentElement)[pasteInformationElement._Element._Element.Name], true, BralemexSchema.GetNewGeneratedId);

                            // Only elements that were actually inserted are recorded for the
                            // added-elements event.
                            if(element != null)
                            {
                                if(!refreshActionLow.ContainsKey(parentElement))
                                {
                                    refreshActionLow.Add(parentElement, new List<IXmlElement>());
                                }
                                refreshActionLow[parentElement].Add(element);
                            }

                            if(element != null && !isSameProject)
                            {
                                // From another project, ref attributes inside the inserted copy
                                // are pointed at matching elements of this project or removed.
                                RestoreReferences(configurationProfile, notificationService, projectConfig, element, pasteInformationElement._References);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // An error inside the loops is reported but not rethrown, so elements
                        // inserted before it are still refreshed and the method returns 0.
                        ex = ex.InnerException ?? ex;
                        notificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_PASTE_ERROR"), ex.Message));
                    }

                    // Each ancestor from the target up to, but not including, the map service
                    // reference is refreshed from its parent so rebuilt groupings appear; the loop
                    // moves target up to that reference.
                    if(targetIsMapReference)
                    {
                        // expanding/deleting all the stuff we created below grouping layer
                        while(target != null && !target.Element.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
                        {
                            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => target.RefreshElementAndValidateDocumentAsync(refreshFromParent: true, setIsExpanded: true, deleteFollowingSiblingsFromView: true, isFromProjectTreeView: true));
                            target = target.ParentElement;
                        }
                    }
                    // Refreshes and expands the final target node on the UI thread before the
                    // model-changed event is published.
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => target.RefreshElementAndValidateDocumentAsync(refreshFromParent: false, setIsExpanded: true, deleteFollowingSiblingsFromView: true, isFromProjectTreeView: true));
                    DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator, new Ixvetia.Standalone.Events.Event(EventType.DataModelHasChanged, projectConfig));

                    // Each recorded parent is searched in the tree view from the root; a parent
                    // without a tree node raises no event.
                    foreach(var element in refreshActionLow.Keys)
                    {
                        var xmlTreeModelElement = target.RootElement.SearchXmlTreeModelElementByXmlElement(element);
                        if(xmlTreeModelElement != null)
                        {
                            DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator, new Event<Tuple<XmlTreeModelElement, List<IXmlElement>>>(new Tuple<XmlTreeModelElement, List<IXmlElement>>(xmlTreeModelElement, refreshActionLow[element]), EventType.ElementsAreAdded, projectConfig));
                        }
                    }

                    // The synopsis refresh follows all added-element events, then the busy state
                    // is cleared and 0 signals success.
                    DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator, new Ixvetia.Standalone.Events.Event(EventType.RefreshSynopsis, projectConfig));
                    DispatcherHelper.SetWindowBusyState(false);
                    return 0;
                });
            }
            catch(Exception e)
            {
                DispatcherHelper.SetWindowBusyState(false);
                e = e.InnerException ?? e;
                notificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_PASTE_ERROR"), e.Message));
            }
#pragma warning restore VSTHRD110
            return 1;
        }

        /// <summary>
        /// orders pasting so, that parent elements are pasted before children.
        /// yes, we have a thing for this but, this is modded.
        /// </summary>
        /// <param name="allSelectedItems"></param>
        /// <returns></returns>
        private List<XmlTreeModelElement> OrderPasteElementByParentAndPositionInParent(List<XmlTreeModelElement> allSelectedItems)
        {
            // Each distinct parent gets a band of 10000 in first-seen order, and items sort by
            // band plus IndexInParent. Example: A (parent P, index 2), B (parent Q, index 0) and C
            // (parent P, index 0) give P=10000 and Q=20000, so the keys are 10002, 20000 and 10000
            // and the order is C, A, B. Grouping by parent holds while indices stay below 10000.
            var parentOrder = new Dictionary<XmlTreeModelElement, int>();
            var order = 1;
            var nullCount = 0;
            for(var i = 0; i < allSelectedItems.Count; i++)
            {
                var parentElement = allSelectedItems[i]?.ParentElement;
                if(parentElement != null && !parentOrder.ContainsKey(parentElement))
                {
                    parentOrder.Add(parentElement, order++ * 10000);
                }
                else if (parentElement == null && nullCount == 0)
                {
                    // Items without a parent share one band, taken the first time such an item is
                    // seen; order keeps counting, so later parents get higher bands.
                    nullCount = order++ * 10000;
                }
            }
            // OrderBy is a stable sort, so items with equal keys keep their selection order.
            allSelectedItems = allSelectedItems.OrderBy(a => a.IndexInParent + (a.ParentElement == null ? nullCount : parentOrder[a.ParentElement])).ToList();

            return allSelectedItems;
        }

        /// <summary>
        /// change non unique ids
        /// each occurence of one id mustn't be paste to one document
        /// </summary>
        /// <param name="xmlModel"></param>
        /// <param name="newElement"></param>
        /// <param name="allElementsToChange"></param>
        private void ChangeNotUniqueIds(XmlModel.XmlModel.IXmlModel xmlModel, IXmlElement newElement, List<IXmlElement> allElementsToChange)
        {
            // Holds the replacement id keyed by the old id value; the assignment and the ref
            // rewrite below read the new value from it.
            var oldValuesToNewValues = new Dictionary<string, string>();

            // The scan covers the new element itself and all its descendants.
            var children = newElement.GetChildrenRecursiveDeepSearch();
            var elements = new List<IXmlElement>();
            elements.Add(newElement);
            foreach(var a in children.Concat(elements).ToList().SelectMany(a => a.Attributes.Where(x => BralemexSchema.IsAttributeAutogenerateUniqueID(x.Name)
                            && allElementsToChange.Concat(new List<IXmlElement>() { xmlModel.XMLDocument.DocumentElement })
                                .Any(e => e.SearchValueInAttributesRecursive(x.Value).Count > 0))))
            {
#pragma warning disable S1854 // var is needed for renaming with resharper function
                var oldValue = a.Value;
#pragma warning restore S1854 // var is needed for renaming with resharper function

                if(!oldValuesToNewValues.ContainsKey(a.Name))
                {
                    oldValuesToNewValues[oldValue] = xmlModel.GetNewGeneratedId(string.Empty);
                }

                a.Value = oldValuesToNewValues[oldValue];

                // In every listed element, each attribute whose name starts with the ref prefix
                // and holds the old id is moved to the new id, so links inside the pasted set keep
                // pointing at the renamed element.
                allElementsToChange.ForEach(r => r.SearchValueInAttributesRecursive(oldValue).Where(x => x.Name.StartsWith(BralemexSchemaConstants.ATTRIBUTE_REF)).ToList().ForEach(x => x.Value = a.Value));
            }
        }

        public string GetCopyElementText(XmlTreeViewService treeViewService, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfig, bool withReferences)
        {
            // The text starts with the project path hash and the paste marker; parsing later cuts
            // exactly the marker length plus CryptoFacade.HashSumLength characters, so the hash
            // must have that length.
            StringBuilder clipboardTextBuilder = new StringBuilder(string.Format("{0}{1}", new CryptoFacade().GetHashSum(projectConfig.AbsolutePath), _PASTE_IDENTIFIER));

            // Elements are written in parent-band and index order, and paste inserts them in the
            // same order.
            foreach(XmlTreeModelElement element in OrderPasteElementByParentAndPositionInParent(treeViewService.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.ToList()))
            {
                IXmlElement copiedElement = element.Element;

                // Each element block starts with the element marker, followed by the element's XML
                // string.
                clipboardTextBuilder.Append(string.Format("{0}{1}", _PASTE_IDENTIFIER_ELEMENT, copiedElement.GetXmlElementString()));

                // A layer grouping below a map service reference also carries that reference's XML
                // and the schema path from it to the element, so paste can rebuild the grouping
                // chain in the target.
                if(BralemexSchemaElementService.IsLayerGrouping(element.Element.Name) && !element.Element.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
                {
                    IXmlElement mapserviceReferenceElement = element.Element.ElementsRootToThis.FirstOrDefault(el => el.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE));
                    if(mapserviceReferenceElement != null)
                    {
                        // Block layout: type marker, the enum name REFERENCE_MAPSERVICE_DOWN,
                        // additional marker, schema path, reference marker, reference XML.
                        clipboardTextBuilder.Append(string.Format("{0}{1}{2}{3}{4}{5}", _PASTE_IDENTIFIER_REFERENCE_TYPE, CopyStructureNodeType.REFERENCE_MAPSERVICE_DOWN, _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL, element.Element.GetSchemaElementPath(mapserviceReferenceElement), _PASTE_IDENTIFIER_REFERENCE, mapserviceReferenceElement.GetXmlElementString()));
                    }
                }

                // References are appended only when asked for; cut calls this with false.
                if(withReferences)
                {
                    clipboardTextBuilder.Append(GetClipboardReferencesString(treeViewService, configurationProfile, projectConfig, element.Element, element.Element));
                }
            }

            return clipboardTextBuilder.ToString();
        }

        public async Task<int> ExecuteCopyElement(XmlTreeViewService treeViewService, ConfigurationProfile configurationProfile, 
                                                    IProjectConfiguration projectConfig, bool withReferences, object parameter = null)
        {
            // The busy state is set before the background work starts; if building the text fails
            // it is cleared and the exception is rethrown to the caller.
            DispatcherHelper.SetWindowBusyState(true);
            return await Task.Run(() =>
            {
                string clipBoardText;
                try
                {
                    clipBoardText = GetCopyElementText(treeViewService, configurationProfile, projectConfig, withReferences);
                }
                catch
                {
                    DispatcherHelper.SetWindowBusyState(false);
                    throw;
                }
                // WPF's clipboard must be written from an STA thread, so the text is set on the UI
                // thread, which also ends the busy state.
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => {
                    Clipboard.SetText(clipBoardText);
                    WindowHelper.SetBusyState(false);
                });
                return 0;
            });
        }

        public string GetClipboardReferencesString(XmlTreeViewService treeViewService, ConfigurationProfile configuratonProfile, IProjectConfiguration projectConfig, IXmlElement root, IXmlElement element, List<IXmlElement> alreadyReferences = null)
        {
            // One list is passed through the recursion, so every level appends the reference
            // targets it found to the same collection.
            if(alreadyReferences == null)
            {
                alreadyReferences = new List<IXmlElement>();
            }
            var referencesString = new StringBuilder();

            // The schema element supplies the attribute list; an element the schema does not know
            // aborts the whole copy with an exception.
            var schemaElement = projectConfig.XsdModel.GetSchemaElementFromNode(element);
            if(schemaElement == null)
            {
                throw new XmlSchemaException($"Element {element.Name} has no matching schema element");
            }
            foreach(var attribute in schemaElement.Attributes)
            {
                // Key targets are the elements and attributes this attribute's value points to;
                // null entries are skipped.
                var targets = projectConfig.XmlModel.GetKeyTargets(element, attribute.GetName());
                if(targets != null)
                {
                    targets.Where(t => t != null).ToList().ForEach(t => {
                        // A target inside one of the selected elements travels with the copy
                        // anyway, so only targets outside the selection are written as reference
                        // blocks.
                        if(treeViewService.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove.Count(e => e.Element.IsTargetElementOrItsParentThis(t.TargetElement)) == 0)
                        {
                            alreadyReferences.Add(t.TargetElement);

                            // This signature is rebuilt at paste time from candidate elements of
                            // the destination project and compared with this string.
                            var producedObjectName = GetElementNameForReferences(configuratonProfile, projectConfig, t.TargetElement);
                            var targetPath = t.TargetElement.PathStringWithSlashes;
                            var elementPath = element.GetSchemaElementPath(root);

                            // The additional part holds five fields separated by the path marker:
                            // signature, target path, source attribute name, target attribute name
                            // and the source element's path from root. RestoreReferences reads
                            // them back by index 0 to 4.
                            referencesString.Append(string.Format("{0}{1}{2}{3}{4}{5}", _PASTE_IDENTIFIER_REFERENCE_TYPE, CopyStructureNodeType.REFERENCE_ELEMENT, _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL,
                                string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                    producedObjectName, _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH, targetPath,
                                    _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH, attribute.GetName(),
                                    _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH, t.TargetAttribute.Name,
                                    _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH, elementPath
                                ), _PASTE_IDENTIFIER_REFERENCE, t.TargetElement.GetXmlElementString()));
                        }
                    });
                }
            }
            // Recursion over children collects the references of the whole subtree, with root kept
            // fixed so every element path is relative to the copied element.
            foreach(var childElement in element.Children)
            {
                referencesString.Append(GetClipboardReferencesString(treeViewService, configuratonProfile, projectConfig, root, childElement, alreadyReferences));
            }

            return referencesString.ToString();
        }

        public async Task<int> ExecuteCutElement(XmlTreeViewService treeViewService, IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, 
                                                    IProjectConfiguration projectConfig, object parameter = null)
        {
            // Copy runs first and without references, reading the selection before it is deleted;
            // the delete then removes the same reduced selection.
            await ExecuteCopyElement(treeViewService, configurationProfile, projectConfig, false, parameter);
            //delete should be done after copy
            await new DeleteService().DeleteElements(treeViewService, eventAggregator, projectConfig, treeViewService.XmlTreeViewSelectionService.SelectedItemsReducedParentToDeleteCopyMove, true);
            return 0;
        }

        private List<CopyStructureElement> GetElementsWithReferencesFromClipboard(INotificationService notificationService, string clipboard)
        {
            List<CopyStructureElement> copyStructureElements = new List<CopyStructureElement>();
            // Drops the fixed-length hash and the marker that follows it; what remains is a series
            // of element blocks.
            clipboard = clipboard.Substring(_PASTE_IDENTIFIER.Length + CryptoFacade.HashSumLength); // remove hash sum and identifier
            // Empty entries are removed, so the empty text before the first element marker is
            // skipped.
            var elements = clipboard.Split(new string[] { _PASTE_IDENTIFIER_ELEMENT }, StringSplitOptions.RemoveEmptyEntries);
            foreach(string element in elements)
            {
                // Within a block, the first piece is the element XML and each further piece is one
                // reference block.
                var nodes = element.Split(new string[] { _PASTE_IDENTIFIER_REFERENCE_TYPE }, StringSplitOptions.RemoveEmptyEntries);

                // A fresh XmlDocument is used per piece, so every pasted element and reference is
                // the root of its own document, separate from the project.
                var reader = new XmlCache(null);
                var document = reader.GetXmlDocument(new System.Xml.XmlDocument());
                document.LoadXml(nodes[0].Replace(_PASTE_IDENTIFIER_ELEMENT, string.Empty));
                var pasteRootElement = document.DocumentElement;

                List<CopyStructureNode> references = new List<CopyStructureNode>();
                for(int i = 1; i < nodes.Length; i++)
                {
                    // Splitting by the reference marker gives the type and additional text in [0]
                    // and the reference XML in [1].
                    var referenceNode = nodes[i].Split(new string[] { _PASTE_IDENTIFIER_REFERENCE }, StringSplitOptions.RemoveEmptyEntries);
                    var typeAdditionalNode = referenceNode[0].Split(new string[] { _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL }, StringSplitOptions.RemoveEmptyEntries);

                    document = reader.GetXmlDocument(new System.Xml.XmlDocument());
                    document.LoadXml(referenceNode[1]);
                    var referenceElement = document.DocumentElement;

                    var typeFound = false;

                    // The type is matched by enum member name as written at copy time; an unknown
                    // name produces a warning and drops that reference, while the element itself
                    // is still pasted.
                    foreach(CopyStructureNodeType type in Enum.GetValues(typeof(CopyStructureNodeType)))
                    {
                        if(type.ToString().Equals(typeAdditionalNode[0]))
                        {
                            references.Add(new CopyStructureNode { _NodeType = type, _Element = referenceElement, _Additional = typeAdditionalNode[1] });
                            typeFound = true;
                            break;
                        }
                    }

                    if(!typeFound)
                    {
                        notificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_PASTE_FAILED_WRONG_REFERENCE_TYPE"), referenceNode[0]));
                    }
                }
                copyStructureElements.Add(new CopyStructureElement { _Element = new CopyStructureNode { _Element = pasteRootElement, _NodeType = CopyStructureNodeType.ELEMENT }, _References = references });
            }
            return copyStructureElements;
        }

        private void RestoreReferences(ConfigurationProfile configurationProfile, INotificationService notificationService, IProjectConfiguration projectConfig, IXmlElement newElement, List<CopyStructureNode> _References)
        {
            // Only element references are restored here; map-service blocks serve the grouping
            // chain instead.
            _References.Where(r => r._NodeType == CopyStructureNodeType.REFERENCE_ELEMENT).ToList()
                            .ForEach(r => {

                                // Index 0 is the signature, 1 the target path, 2 the attribute on
                                // the copied element, 3 the attribute on the target whose value
                                // becomes the ref, and 4 the element path inside the copied
                                // subtree.
                                var distributors = r._Additional.Split(new string[] { _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH }, StringSplitOptions.RemoveEmptyEntries);
                                var producedObjectName = distributors[0];
                                var targetPath = distributors[1];
                                var attribute = distributors[2];
                                var sourcePath = distributors[3];

                                // The path is resolved inside the newly inserted element; when the
                                // search misses and the path equals the inserted element's name,
                                // the inserted element itself is used.
                                var copiedSource = newElement.SearchElementByElementPath(distributors[4], newElement);
                                if(copiedSource == null && string.Equals(distributors[4], newElement?.Name))
                                {
                                    copiedSource = newElement;
                                }

                                if(copiedSource != null)
                                {
                                    // The first path segment is dropped and the rest is evaluated
                                    // as XPath from the document element, listing all elements on
                                    // that path; the signature filter keeps those that stand for
                                    // the same object.
                                    var elementPaths = targetPath.Split(new string[] { "/" }, StringSplitOptions.None);
                                    var potentialReferenceTargetElements = projectConfig.XmlModel.XMLDocument.DocumentElement.EvaluateXPath("./" + string.Join("/", elementPaths.Skip(1))).Where(e => GetElementNameForReferences(configurationProfile, projectConfig, e).Equals(producedObjectName)).ToList();

                                    if(potentialReferenceTargetElements.Count > 0)
                                    {
                                        // The first match supplies the value; with several
                                        // matches, a warning names the ambiguous signature.
                                        copiedSource.SetAttribute(attribute, potentialReferenceTargetElements.FirstOrDefault().GetAttribute(sourcePath));

                                        if(potentialReferenceTargetElements.Count > 1)
                                        {
                                            notificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_PASTE_WARNING_DOUBLE_REFERENCES"), producedObjectName));
                                        }
                                    }
                                    else
                                    {
                                        // With no match in this project, the attribute is removed
                                        // rather than left holding a value copied from the source.
                                        copiedSource.RemoveAttribute(attribute);
                                    }
                                }
                            });
        }

        /// <summary>
        /// collects the layer groupings from the parent of the element up to the mapservice reference
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private List<LayerGrouping> GetElementDownToMapServiceReference(IXmlElement element)
        {
            // Example: for E below G2 below G1 below mapservice-reference M, the loop adds G2, G1
            // and then M and stops; E itself is never added. Null input gives an empty list, and
            // reaching the top without finding M gives null.
            var layerIds = new List<LayerGrouping>();
            if(element == null)
            {
                return layerIds;
            }
            while(!element.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
            {
                element = element.Parent;
                if(element == null)
                {
                    return null;
                }
                // The layer id comes from the feature layer mapping ref when present, otherwise
                // from the layer mapping ref, otherwise null.
                LayerGrouping layerGrouping;
                if(element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING))
                {
                    layerGrouping._LayerID = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING);
                }
                else if(element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING))
                {
                    layerGrouping._LayerID = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);
                }
                else
                {
                    layerGrouping._LayerID = null;
                }

                layerGrouping._ElementName = element.Name;
                layerIds.Add(layerGrouping);
            }

            return layerIds;
        }

        private IXmlElement MakeLayerStructurePastingLayers(IProjectConfiguration projectConfig, CopyStructureElement pasteInformation, IXmlElement targetElement)
        {
            // FirstOrDefault on a sequence of structs yields a default node with a null _Element
            // when no map-service block was copied, which the next check turns into null.
            var referenceElement = pasteInformation._References.Where(e => e._NodeType.Equals(CopyStructureNodeType.REFERENCE_MAPSERVICE_DOWN)
                && e._Element.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE)).FirstOrDefault();
            if(referenceElement._Element == null)
            {
                return null;
            }
            var sourceReferenceMapServicePath = referenceElement._Additional;
            // The stored path leads from the carried map service reference to the copied element,
            // so this finds the element's copy inside that reference's XML.
            var sourceMapserviceReference = referenceElement._Element.SearchElementByElementPath(sourceReferenceMapServicePath, referenceElement._Element.RootParent);

            var sourceLayerGroupings = GetElementDownToMapServiceReference(sourceMapserviceReference);
            if(sourceLayerGroupings != null)
            {
                // After reversing, the list runs from the map service reference down to the direct
                // parent of the copied element, for example [M, G1, G2].
                sourceLayerGroupings.Reverse();

                // the most top grouping (directly below mapservice-reference) must be inserted to mapservice reference of target document
                while(!string.Equals(targetElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
                {
                    // Climbs from the target until a map service reference is found; none above it
                    // gives null.
                    targetElement = targetElement.Parent;
                    if(targetElement == null)
                    {
                        return null;
                    }
                }

                // An empty chain, such as when the path search found nothing, makes the
                // reference's parent the insert parent.
                if(sourceLayerGroupings.Count == 0)
                {
                    return targetElement.Parent;
                }

                // Walks the chain downward: M entries are skipped, each grouping reuses a matching
                // child or creates one, and targetElement moves one level down per step.
                for(int i = 0; i < sourceLayerGroupings.Count; i++)
                {
                    if(sourceLayerGroupings[i]._ElementName.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))
                    {
                        if(i == sourceLayerGroupings.Count - 1)
                        {
                            break;
                        }
                    }
                    else
                    {
                        var found = false;
                        foreach(var e in targetElement.Children)
                        {
                            if(string.Equals(e.Name, sourceLayerGroupings[i]._ElementName))
                            {
                                // A child matches by name when it has no layer mapping or the same
                                // layer id as the source grouping.
                                if(string.IsNullOrEmpty(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING)) || string.Equals(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING), sourceLayerGroupings[i]._LayerID))
                                {
                                    found = true;
                                    targetElement = e;
                                    break;
                                }
                            }
                        }

                        if(!found)
                        {
                            // A new grouping is added only where the schema allows that name;
                            // otherwise the chain fails and null is returned.
                            var targetPossiblePositions = projectConfig.XmlModel.GetAddablePosition(targetElement, null, true);
                            if(targetPossiblePositions == null || !targetPossiblePositions.ContainsKey(sourceLayerGroupings[i]._ElementName))
                            {
                                return null;
                            }
                            var addedChildElem = projectConfig.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfig.XmlModel, sourceLayerGroupings[i]._ElementName, targetElement, targetPossiblePositions[sourceLayerGroupings[i]._ElementName], true, projectConfig.ProjectconfigurationType);
                            if(addedChildElem == null)
                            {
                                return null;
                            }
                            if(sourceLayerGroupings[i]._LayerID != null)
                            {
                                // A created grouping gets the source layer id only when the source
                                // grouping had one.
                                addedChildElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, sourceLayerGroupings[i]._LayerID);
                            }
                            targetElement = addedChildElem;
                        }
                    }
                }
                // The result is the deepest grouping, the counterpart of G2 in the example, which
                // becomes the parent of the pasted element.
                return targetElement;
            }
            else
            {
                return null;
            }
        }

        private string GetElementNameForReferences(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement targetElement)
        {
            // Works on a deep clone, so removing the service name child does not change the
            // document.
            var clone = targetElement.CloneNode(true);
            var name = RemoveMapServiceNameFromObjectNameInReference(clone);
            name = name + EnrichLayerIdMappingObjectNameInReference(projectConfiguration.XsdModel, clone);
            // The signature is the display name in fixed English plus the username and
            // layer-mapping parts; copy and paste build it the same way, so target elements of two
            // projects can be compared as strings.
            return XmlTreeModelElement.GetElementName(GlobalisationSettings.TWO_LETTER_EN, configurationProfile.IsDebugMode, projectConfiguration, clone, true, GlobalisationSettings.TWO_LETTER_EN) + name;
        }

        private string EnrichLayerIdMappingObjectNameInReference(IXsdModelBase model, IXmlElement element)
        {
            if(new BralemexSchemaGisServicesService().IsLayerOrFeatureLayerMapping(element))
            {
                ServiceInformationDto service = new BralemexSchemaGisServicesService().GetServiceByServiceId(GlobalisationSettings.TWO_LETTER_EN, model, element.OwnerDocument, element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE));
                // Layer and feature layer mappings add the service REST url, the table and feature
                // flags and the service user, so equally named mappings on different services give
                // different strings; a missing service leaves those parts empty.
                return string.Format(@" - {0} - is_table={1} - is_feature={2} - {3}", service?.ServiceUrlRest, element.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE), element.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE), service?.ServiceUsername);
            }
            return "";
        }

        private string RemoveMapServiceNameFromObjectNameInReference(IXmlElement element)
        {
            // Elements with a map service id drop their service name child from the clone and
            // contribute the username instead.
            if(element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE))
            {
                element.RemoveChild(element.Children.FirstOrDefault(c => string.Equals(c.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SERVICENAME)));
                return " - " + element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
            }
            return "";
        }

        /// <summary>
        /// One step of the grouping chain: the element name and its layer id, which may be null.
        /// </summary>
        internal struct LayerGrouping
        {
            internal string _ElementName;
            internal string _LayerID;
        }

        /// <summary>
        /// Markers written by copy and split on by paste; each one ends with or is wrapped in a
        /// line feed, which is why paste removes carriage returns first.
        /// </summary>
        private static string _PASTE_IDENTIFIER = "BraleMex WebOfficeAuthor Standalone @";
        private static string _PASTE_IDENTIFIER_ELEMENT = "_BRALEMEX_ELEMENT_" + "\n";
        private static string _PASTE_IDENTIFIER_REFERENCE = "_BRALEMEX_REFERENCE_" + "\n";
        private static string _PASTE_IDENTIFIER_REFERENCE_TYPE = "_BRALEMEX_REFERENCE_TYPE_" + "\n";
        private static string _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL = "\n" + "_BRALEMEX_REFERENCE_ADDITIONAL_" + "\n";
        private static string _PASTE_IDENTIFIER_REFERENCE_ADDITIONAL_PATH = "\n" + "_PS_" + "\n";

        /// <summary>
        /// Member names are written to the clipboard as text and matched by name on paste, so
        /// renaming a member changes the clipboard format.
        /// </summary>
        private enum CopyStructureNodeType
        {
            ELEMENT,
            REFERENCE_MAPSERVICE_DOWN,
            REFERENCE_ELEMENT
        }

        /// <summary>
        /// _Additional holds the schema path for map-service blocks, or the path-marker separated
        /// fields for element references.
        /// </summary>
        private struct CopyStructureNode
        {
            public IXmlElement _Element;
            public string _Additional;
            public CopyStructureNodeType _NodeType;
        }

        /// <summary>
        /// One pasted root element with the reference blocks that followed it in the same element
        /// block.
        /// </summary>
        private struct CopyStructureElement
        {
            public CopyStructureNode _Element;
            public List<CopyStructureNode> _References;
        }
    }
}

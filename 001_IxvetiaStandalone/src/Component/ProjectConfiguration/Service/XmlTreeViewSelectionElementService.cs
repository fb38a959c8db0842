/*
 * Keeps the selection state of an XML tree view: the selected element, the element last pressed
 * with the mouse, the kind of right-hand view to show, and the list of elements that reference the
 * selected one. Selection requests are forwarded to the attributes service of the owning
 * XmlTreeViewModel, and the SelectedElement setter raises change notifications and asks that
 * service to update its properties. Reference lists are computed on a worker task and written back
 * on the UI thread, and a version counter throws away results that are no longer current. The
 * class also decides drag-and-drop targets and reacts to project, highlight and history events by
 * clearing or reselecting tree items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared;
using JetBrains.Annotations;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewSelectionElementService : GlobalisedScreen
    {
        #region Properties

        private readonly ILog _Logger = new DefaultLoggerAdapter<XmlTreeViewSelectionElementService>();

        public XmlTreeViewModel XmlTreeViewModel { get; }
        /// <summary>
        /// Derived from the model on every read, so this class holds no own reference to the
        /// service.
        /// </summary>
        public XmlTreeViewService XmlTreeViewService => XmlTreeViewModel.XmlTreeViewService;

        public ConfigurationProfile ConfigurationProfile => XmlTreeViewModel.ConfigurationProfile;

        /// <summary>
        /// Element under the last mouse-down, recorded by OnSelectedItemDownChanged and read before
        /// a drag is checked, so a drag can start from an item that is not yet selected.
        /// </summary>
        private XmlTreeModelElement _selectedElementDown;
        private XmlTreeModelElement _selectedElement;
        private TreeViewModelRightViewType _TreeViewModelRightViewType;

        private XmlTreeModelElement _SelectedElementReference;
        /// <summary>
        /// Raised by one on each refresh; a background result is applied only while it still equals
        /// the value captured at its start, so the latest refresh always wins over a slower earlier
        /// one.
        /// </summary>
        private int _referencesRefreshVersion;

        /// <summary>
        /// The attributes for the selected node
        /// </summary>
        public XmlTreeModelElement SelectedElement
        {
            get { return _selectedElement; }
            set
            {
                _selectedElement = value;
                NotifyOfPropertyChange(()=> SelectedElement);
                // TreeViewModelRightViewType depends on the selected element, so its binding has
                // to be told as well.
                NotifyOfPropertyChange(() => TreeViewModelRightViewType);

                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.UpdateProperties();
            }
        }

        public ObservableCollection<XmlTreeModelElement> SelectedElementReferences { get; set; }

        public string _FilterSelectedElementReferences = "";
        public string FilterSelectedElementReferences
        {
            get { return _FilterSelectedElementReferences; }
            set
            {
                _FilterSelectedElementReferences = value;
                // Each change reruns the whole reference computation and replaces the list, it
                // does not filter the existing items.
                UpdateSelectedElementReferences();
            }
        }

        public TreeViewModelRightViewType TreeViewModelRightViewType
        {
            get
            {
                // The comparison with false on a nullable result means a null selection falls
                // through to the stored type; only an existing element that reports missing
                // subelements forces the not-valid view.
                if (SelectedElement?.HasElementNoMissingSubelements == false)
                {
                    return TreeViewModelRightViewType.ELEMENT_NOT_VALID_VIEW;
                }
                else
                {
                    return _TreeViewModelRightViewType;
                }

            }
            set
            {
                _TreeViewModelRightViewType = value;
                NotifyOfPropertyChange(() => TreeViewModelRightViewType);
            }
        }

        /// <summary>
        /// Number of distinct referencing elements before the text filter, so it stays the same
        /// while the filter is typed.
        /// </summary>
        public int SelectedElementReferenceNr { get; set; }
        #endregion


        public XmlTreeViewSelectionElementService([NotNull] XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
            SelectedElementReferences = new ObservableCollection<XmlTreeModelElement>();
        }

        #region Methods

        public void UpdateSelectedElementReferences()
        {
            // Run on the UI thread because the refresh clears a bound observable collection and
            // reads the attribute list.
            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                RefreshSelectedElementReferences(SelectedElement, XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel.Attributes.OfType<AttributeNodeViewModel>().ToList());
            });
        }

        public void SelectItemWhenSelectedItemWhileDownClickNotInSelectedItems()
        {
            // If the pressed item is outside the current selection, it becomes the selection, so a
            // drag acts on what the user pressed rather than on an older selection.
            if (!XmlTreeViewModel.XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Contains(_selectedElementDown))
            {
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(_selectedElementDown);
            }
        }

        /// <summary>
        /// Handle the click action while the item is pressed down
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public async Task OnSelectedItemDownChanged(XmlTreeModelElement selectedItem)
        { 
            // Only records the element; the selection itself changes later, when a drag is
            // checked.
            _selectedElementDown = selectedItem;
        }

        public XmlTreeModelElement SelectedElementReference
        {
            get { return _SelectedElementReference; }
            set
            {
                // Navigates in the tree only for a different, non-null reference that has an
                // underlying Element; assigning null or the same reference just stores it.
                if (value != null && value != _SelectedElementReference && value.Element!=null)
                {
                    new AssistantFunctionService(XmlTreeViewModel).ShowElementInTree(value.Element, new List<string>());
                }
                _SelectedElementReference = value;
            }
        }

        public void SelectedElementReferenceClicked(XmlTreeModelElement e)
        {
            // Clearing the backing field first makes the setter see a change, so clicking the same
            // reference twice navigates to it both times.
            _SelectedElementReference = null;
            SelectedElementReference = e;
        }

        public void RefreshSelectedElementReferences(XmlTreeModelElement element, List<AttributeNodeViewModel> attributes)
        {
            // Assigning null through the property clears the reference without navigating, and the
            // list is emptied before anything is computed.
            SelectedElementReference = null;
            SelectedElementReferences.Clear();
            // Captured version that the UI-thread callback below compares against the counter.
            var refreshVersion = ++_referencesRefreshVersion;

            NotifyOfPropertyChange(() => SelectedElementReferences);
           
            var selectedElement = SelectedElement;

            // With no selection the list stays empty; note that the computation below works on the
            // element argument, not on this captured value.
            if (selectedElement == null)
            {
                return;
            }

            // compute the references to the selected element and do it in seperate Thread because its not that important
            Task.Run(() =>
            {
                HashSet<XmlTreeModelElement> tempSelectedElementReferences = null;
                

                // Timed under a label built from the selected element's name; the result variable
                // is filled inside the delegate and checked afterwards.
                TimeHelper.MeasureTimeDebug(() =>
                {
                // Item1 of each reference tuple is the referencing element; the HashSet drops
                // duplicates, so an element referencing the selection through two attributes is
                // counted once.
                tempSelectedElementReferences =
                        element.GetReferencesToThisElement().Select(s => s.Item1).ToHashSet();

                SelectedElementReferenceNr = tempSelectedElementReferences.Count;
                NotifyOfPropertyChange(()=> SelectedElementReferenceNr);
                #region Filter
                tempSelectedElementReferences =
                        tempSelectedElementReferences.Where(s =>
                        {
                            if (!string.IsNullOrEmpty(FilterSelectedElementReferences))
                            {
                                // Case-insensitive substring match: filter "Pump" keeps "MainPump"
                                // but not "Valve"; with a filter set, elements whose Name is null
                                // are dropped.
                                return (s.Name?.ToLower()?.Contains(FilterSelectedElementReferences?.ToLower()) == true);
                            }

                            // if no filter, all will be added
                            return true;
                        }).ToHashSet();

                #endregion
                }, ("GetReferencesToSelectedElement(node = " + selectedElement.Name + ": "));
                Task.Run(() =>
                {
                    if (tempSelectedElementReferences != null)
                    {
                        DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                        {
                            // A newer refresh has started meanwhile, so this result is stale and
                            // must not be added to the list the newer refresh owns.
                            if (refreshVersion != _referencesRefreshVersion)
                            {
                                return;
                            }
                            tempSelectedElementReferences.ToList().ForEach(e => { SelectedElementReferences.Add(e); });
                            NotifyOfPropertyChange(() => SelectedElementReferences);
                        });
                    }
                });
            });
        }

        /// <summary>
        /// Getter mirrors SelectedElement, while the setter routes the tree's choice through the
        /// attributes service instead of assigning the field directly.
        /// </summary>
        public XmlTreeModelElement BoundSelectedItem
        {
            get { return SelectedElement; }
            set
            {
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(value);
            }
        }

        public XmlTreeModelElement BoundRightSelectedItem
        {
            // The getter always returns null; only the setter matters, turning a right-click in
            // the tree into a call to OnRightSelectedItemChanged.
            get { return null; }
            set
            {
                OnRightSelectedItemChanged(value);
            }
        }

        public XmlTreeModelElement BoundSelectedItemDown
        {
            get { return null; }
            set
            {
                OnSelectedItemDownChanged(value);
            }
        }

        /// <summary>
        /// Forces the hole items to reselect.
        /// </summary>
        /// <param name="selectedItem">The treeNodeViewModel which is selected.</param>
        public async Task SelectItemAsync(XmlTreeModelElement selectedItem)
        {
            // Forwarded only when the element differs, so reselecting the current element skips
            // the attribute reload.
            if (SelectedElement != selectedItem)
            {
                await XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(selectedItem);
            }

            // The field is briefly nulled and restored with a notification each time, so the
            // binding sees two changes even when the element stays the same.
            XmlTreeModelElement temp = _selectedElement;
            _selectedElement = null;
            // das muss gemacht werden um den Doppelklick-Event insgesamt zu feuern, ansonsten feuert er nur einmal
            NotifyOfPropertyChange(() => BoundSelectedItem);
            _selectedElement = temp;
            NotifyOfPropertyChange(() => BoundSelectedItem);
        }

        /// <summary>
        /// Same reselect sequence as SelectItemAsync, but through the attributes service's
        /// synchronous OnSelectedItemChanged.
        /// </summary>
        public void SelectItem(XmlTreeModelElement selectedItem)
        {
            if (SelectedElement != selectedItem)
            {
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChanged(selectedItem);
            }

            XmlTreeModelElement temp = _selectedElement;
            _selectedElement = null;
            // das muss gemacht werden um den Doppelklick-Event insgesamt zu feuern, ansonsten feuert er nur einmal
            NotifyOfPropertyChange(() => BoundSelectedItem);
            _selectedElement = temp;
            NotifyOfPropertyChange(() => BoundSelectedItem);
        }

        /// <summary>
        /// Handle the click action while the item is pressed down
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public async Task OnRightSelectedItemChanged(XmlTreeModelElement selectedItem)
        {
            //if selectedItem already selected => do nothing
            if (XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Contains(selectedItem))
            {
                return;
            }

            // With exactly one item selected, the right-clicked item replaces the selection; with
            // none or several, it is flagged and added to the multi-selection instead.
            if (XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Count == 1)
            {
                await XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(selectedItem);
            }
            else
            {
                if (selectedItem != null)
                {
                    selectedItem.IsMultiSelected = true;
                    XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Add(selectedItem);
                }
            }
            // Makes the context menu rebuild its items for the new selection state.
            selectedItem?.NotifyOfPropertyChange(() => selectedItem.ContextItems);
        }

        public bool CanDropElements(object targetElement, DropPosition pos, IDataObject dragData)
        {
            // Lets the pressed item become the selection before the drop is judged.
            SelectItemWhenSelectedItemWhileDownClickNotInSelectedItems();

            // Drag data without an XmlTreeViewModel does not come from a tree view, so the drop is
            // refused.
            XmlTreeViewModel sourceTreeViewModel = dragData.GetData(typeof(XmlTreeViewModel)) as XmlTreeViewModel;

            if (sourceTreeViewModel == null)
            {
                return false;
            }
            if (targetElement is XmlTreeModelElement target)
            {
                // Before or After means a drop between siblings, so the parent is the real target;
                // for the root this is null and the drop is refused.
                if (pos == DropPosition.Before || pos == DropPosition.After)
                {
                    target = target.ParentElement;
                }

                if (target == null)
                {
                    return false;
                }

                return new DropMoveService().CanDropElements(XmlTreeViewModel.ProjectConfig, sourceTreeViewModel.XmlTreeViewService, target);
            }
            return false;
        }

        public async Task DropElements(object targetElement, DropPosition pos, IDataObject dragData, bool copy)
        {

            XmlTreeViewModel sourceTreeViewModel = dragData.GetData(typeof(XmlTreeViewModel)) as XmlTreeViewModel;

            if (sourceTreeViewModel == null)
            {
                return;
            }
            if (targetElement is XmlTreeModelElement target)
            {
                // Stays -1 for a drop onto the element itself, which is then the target.
                int index = -1;

                if (pos == DropPosition.Before)
                {
                    index = target.IndexInParent;
                    target = target.ParentElement;
                }

                if (pos == DropPosition.After)
                {
                    // Example: dropping after a child at IndexInParent 2 inserts at index 3 of its
                    // parent.
                    index = target.IndexInParent + 1;
                    target = target.ParentElement;
                }

                var result =await new DropMoveService().DropElements(XmlTreeViewService, sourceTreeViewModel.EventAggregator, XmlTreeViewModel.ProjectConfig, sourceTreeViewModel, target, index, copy);

                // A result of 1 shows a localised warning; any other result shows nothing.
                if (result == 1)
                {
                    this.XmlTreeViewModel.NotificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_DRAGDROP_NOT_POSSIBLE"));
                }
            }
        }

        public void HandleProjectConfigChecked(Event message)
        {
            // After a project update the attributes are cleared and the selection is reset to
            // null.
            if (message.EventType == EventType.PROJECT_UPDATED)
            {
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel.Attributes.Clear();
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(null);
            }

            if (message.EventType == EventType.PROJECT_CLOSED)
            {
                // Assigning through the property raises notifications; the backing field is
                // cleared again after the attributes are emptied.
                SelectedElement = null;
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel.Attributes.Clear();
                _selectedElement = null;
            }

            if (message.EventType == EventType.PROJECT_LOADED)
            {
                // The old selection is kept so it can be selected again once the null selection
                // has finished, via the continuation.
                var selectedElementTemp = SelectedElement;
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel.Attributes.Clear();
                XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(null).ContinueWith(t =>
                {
                    XmlTreeViewModel.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(selectedElementTemp);

                });

            }
        }

        public void HandleProjectConfigChecked(Event<Tuple<XmlTreeModelElement, IXmlElement>> message)
        {
            if (message.EventType == EventType.HIGHLIGHT_XML_PATH)
            {
                var element = message.Data.Item1.SearchXmlTreeModelElementByXmlElement(message.Data.Item2);

                if (element != null)
                {
                   // Selecting null first and the found element in the continuation makes the tree
                   // reselect and notify even when the element was already selected.
                   SelectItemAsync(null).ContinueWith(c =>

                       SelectItemAsync(element));
                }
            }

            if (message.EventType == EventType.HIGHLIGHT_ELEMENT_AND_CHANGE_TO_EDIT_VIEW)
            {
                var element = message.Data.Item1.SearchXmlTreeModelElementByXmlElement(message.Data.Item2);

                if (element != null)
                {
                    SelectItemAsync(null).ContinueWith(c =>

                        SelectItemAsync(element));
                }
            }

        }

        public void HandleProjectConfigChecked(XmlTreeViewService xmlTreeViewService, Event<Tuple<XmlTreeModelElement, List<IXmlElement>>> message)
        {

            if (message.EventType == EventType.HIGHLIGHT_ELEMENT_AND_CHANGE_TO_EDIT_VIEW)
            {
                // Each XML element is searched from the given tree element; ones that have no tree
                // element give null entries.
                List<XmlTreeModelElement> elements = message.Data.Item2.Select(e => message.Data.Item1.SearchXmlTreeModelElementByXmlElement(e)).ToList();

                if ((elements != null) && (elements.Count > 0))
                {
                    // The multi-selection is emptied first; after the first element is selected,
                    // every found element is flagged and added, and null entries are skipped.
                    xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Clear();


                    SelectItemAsync(null).ContinueWith(c =>
                        SelectItemAsync(elements[0]).ContinueWith(s =>
                         {
                             foreach (XmlTreeModelElement element in elements)
                             {
                                 if (element != null)
                                 {
                                     element.IsMultiSelected = true;
                                     xmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.Add(element);
                                 }
                             }
                         }));
                }
            }

            if (message.EventType == EventType.HIGHLIGHT_ELEMENTS_WITH_USER_RIGHT)
            {
                // Each found element is selected in turn without awaiting, so each call is only
                // started in order.
                foreach (var xmlElement in message.Data.Item2)
                {
                    var element = message.Data.Item1.SearchXmlTreeModelElementByXmlElement(xmlElement);

                    if (element != null)
                    {
                        SelectItemAsync(element);
                    }

                }
            }
        }

        public void HandleXmlElementHistoryEvent(IXmlElement parent, IXmlElement child)
        {
            // The changed child is searched from the root of the tree, and nothing happens if it
            // has no tree element.
            XmlTreeModelElement element = XmlTreeViewModel.RootElement.SearchXmlTreeModelElementByXmlElement(child);
            if (element != null)
            {
                SelectItem(element);
            }
        }

        #endregion

        public void UpdateProperties()
        {
            // The right view type depends on the selected element's state, so its binding is told
            // to read it again.
            NotifyOfPropertyChange(() => TreeViewModelRightViewType);
        }
    }
}

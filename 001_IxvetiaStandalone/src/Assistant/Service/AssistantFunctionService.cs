/*
 * Lets an assistant feature drive the project's XML tree view: it resolves an element by XPath,
 * walks from the tree view's first filtered root down the element's root-first ancestor chain on a
 * background task, and then expands, selects and optionally highlights the matching node together
 * with its named attributes and resources. Ribbon and tree locking is done by publishing events on
 * the event aggregator, and static overloads allow this without an instance. An instance wraps
 * either a tree view model directly or a project view model and its loading tree view. Members
 * that need the project view model throw when the instance was built from a tree view alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using ConfigurationProfile = Ixvetia.Shared.ConfigurationProfile;

namespace Ixvetia.Standalone.Assistant.Service
{
    public class AssistantFunctionService : IAssistantFunctionService
    {
        public XmlTreeViewModel TreeViewModel { get; private set; }

        public ProjectViewModel ProjectViewModel { get; private set; }

        public IProjectConfiguration ProjectConfig => TreeViewModel.ProjectConfig;

        /// <summary>
        /// The item active in the project view (the tree, a special configuration, a wizard...).
        /// </summary>
        public object ActiveItem => ProjectViewModel?.ActiveItem;

        public IEventAggregator EventAggregator { get; private set; }

        public INotificationService NotificationService => TreeViewModel?.NotificationService;

        public ConfigurationProfile ConfigurationProfile => TreeViewModel?.ConfigurationProfile;

        /// <summary>
        /// A lifted comparison with a null count yields false, so this is true only when the error
        /// collection exists and holds at least one entry.
        /// </summary>
        public bool HasValidationErrors => this.TreeViewModel?.ProjectConfig?.XmlModel?.Errors?.Count > 0;

        /// <summary>
        /// ProjectViewModel stays null here, so ActiveItem is null and ShowAssistant and
        /// HideAssistant throw.
        /// </summary>
        public AssistantFunctionService(XmlTreeViewModel treeViewModel)
        {
            TreeViewModel = treeViewModel;
            EventAggregator = treeViewModel?.XmlTreeViewService?.EventAggregator;
        }

        /// <summary>
        /// The tree view comes from the project's loading tree view, and a null project view model
        /// leaves every member null.
        /// </summary>
        public AssistantFunctionService(ProjectViewModel projectViewModel)
        {
            this.ProjectViewModel = projectViewModel;
            TreeViewModel = this.ProjectViewModel?.LoadingTreeview;
            EventAggregator = this.ProjectViewModel?.EventAggregator;
        }

        /// <summary>
        /// Returns false when there is no tree or the XPath matches nothing. True only means the
        /// search was started, because ShowElementInTree does the tree walk asynchronously and this
        /// method does not wait for it.
        /// </summary>
        public bool HighlightElementInTree(string elementXPath, List<string> attributes, bool highlight = true,
            bool isOnlyHighlightAttributes = false, string basePath = null, string baseKey = null)
        {
            if (this.TreeViewModel == null)
            {
                return false;
            }

            IXmlElement element =
                TreeViewModel.ProjectConfig.XmlModel.XMLDocument.EvaluateXPathSingleElement(elementXPath, null);

            if (element == null)
            {
                return false;
            }

            this.ShowElementInTree(element, attributes, highlight, isOnlyHighlightAttributes, basePath, baseKey);
            return true;
        }

        public void ShowElementInTree(IXmlElement target, List<string> attributes, bool highlight = true,
            bool isOnlyHighlightAttributes = false, string basePath = null, string baseKey = null,
            string filterText = null)
        {
            if (baseKey == null)
            {
                // This title key is used only when an active start element filter gets reset
                // below.
                baseKey = "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL";
            }

            if (this.TreeViewModel == null)
            {
                return;
            }

            // With null names removed, the name lookups in ShowFoundElement can never match an
            // attribute whose name is null.
            attributes = attributes.Where(a => a != null).ToList(); // Remove null values

            // The task is not awaited, so this method returns before navigation. Selection and
            // highlighting run on a thread-pool thread, and only the expansion is sent to the UI
            // thread.
            Task.Run(
                () =>
                {
                    // A start element filter that differs from basePath is cleared by passing
                    // null, and the view is retitled with baseKey before the search.
                    if (this.TreeViewModel.StartElementFilter != null &&
                        !string.Equals(basePath, TreeViewModel.StartElementFilter))
                    {
                        TreeViewModel.StartElementFilterSelectionChanged(null);
                        TreeViewModel.Title = baseKey;
                    }
                    else if (this.TreeViewModel.XmlTreeViewSelectionElementService.SelectedElement != null)
                    {
                        // If the target is already selected and no highlight is wanted, there is
                        // nothing left to do.
                        if ((this.TreeViewModel.XmlTreeViewSelectionElementService.SelectedElement.Element
                                ?.Equals(target) ?? false) && highlight == false)
                        {
                            return;
                        }
                    }

                    // Without a first filtered root there is no node to start the walk from.
                    if (this.TreeViewModel.RootElemenFilteredByElementPath.Count <= 0 ||
                        this.TreeViewModel.RootElemenFilteredByElementPath[0] == null)
                    {
                        return;
                    }

                    XmlTreeModelElement currentRootElement = TreeViewModel.RootElemenFilteredByElementPath[0];

                    ShowElementInTreeSearch(TreeViewModel, target?.ElementsRootToThis, basePath, currentRootElement,
                        attributes, highlight, isOnlyHighlightAttributes);
                });
        }

        /// <summary>
        /// Does a depth-first match of the ancestor list against tree nodes. Each call removes the
        /// first list entry, and if it equals this node's element, every child is visited with its
        /// own copy of the rest. The node where the list runs out on a match is shown. The result
        /// is true only for an empty list, and recursive callers ignore it.
        /// </summary>
        private bool ShowElementInTreeSearch(XmlTreeViewModel treeViewModel, List<IXmlElement> listRootToTarget,
            string basePath, XmlTreeModelElement currentRootElement, List<string> attributes, bool isHighlight,
            bool isOnlyHighlightAttributes)
        {
            // A node reached with an empty list has nothing left to match. This is what happens to
            // the children of the found node.
            if (listRootToTarget.Count <= 0)
            {
                return true;
            }

            // Drops leading entries whose names match leading basePath segments, keeping at least
            // one of each. Example: with basePath "A/B/C" and chain [A,B,C,D], A and B are
            // dropped, leaving segments [C] and chain [C,D], so C is compared with the current
            // root. Recursive calls pass null, so this trimming only runs at the top level.
            if (basePath != null)
            {
                List<string> basePathParts = basePath.Split('/').ToList();

                while (basePathParts.Count > 1 && listRootToTarget.Count > 1)
                {
                    if (string.Equals(listRootToTarget[0].Name, basePathParts[0]))
                    {
                        // Remove element if the names are equal
                        basePathParts.RemoveAt(0);
                        listRootToTarget.RemoveAt(0);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Removing the head here is safe for siblings because each child call at the loop
            // below gets a fresh copy of the list.
            IXmlElement listRootToTargetFirstElement = listRootToTarget[0];
            listRootToTarget.RemoveAt(0);

            if (listRootToTargetFirstElement?.Equals(currentRootElement.Element) == true)
            {
                // An empty remainder means this node is the target. Its children are still
                // visited, but each returns at once.
                if (listRootToTarget.Count == 0)
                {
                    ShowFoundElement(treeViewModel, currentRootElement, attributes, isHighlight,
                        isOnlyHighlightAttributes);
                }

                foreach (var children in currentRootElement.Children.ToList())
                {
                    ShowElementInTreeSearch(treeViewModel, new List<IXmlElement>(listRootToTarget), null, children,
                        attributes, isHighlight, isOnlyHighlightAttributes);
                }
            }

            return false;
        }

        /// <summary>
        /// Called on the background thread. Only the expansion is sent to the UI thread, while
        /// selection and highlighting run on the calling thread.
        /// </summary>
        private static void ShowFoundElement(XmlTreeViewModel treeViewModel, XmlTreeModelElement currentRootElement,
            List<string> attributes, bool isHighlight, bool isOnlyHighlightAttributes)
        {
            // Expand bottom up
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => { currentRootElement.ExpandBottomUp(); }, false);

            // If the node is already selected and highlighting is requested, the selection is
            // cleared and set again, so a selection change still takes place.
            if (treeViewModel.XmlTreeViewSelectionElementService.SelectedElement != currentRootElement)
            {
                treeViewModel.XmlTreeViewSelectionElementService.SelectItem(currentRootElement);
            }
            else if (isHighlight)
            {
                treeViewModel.XmlTreeViewSelectionElementService.SelectItem(null);
                treeViewModel.XmlTreeViewSelectionElementService.SelectItem(currentRootElement);
            }

            // Highlight element if needed
            if (isHighlight)
            {
                // Blocks the background thread for one second after selection, before the
                // attribute list of the selection attributes service is read and highlighted.
                Thread.Sleep(1000);
                if (!isOnlyHighlightAttributes)
                {
                    currentRootElement.HighlightAssistant();
                }

                // Attribute nodes are matched by attribute name and resource nodes by element
                // name, both against the same requested name list.
                treeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel
                    .Attributes.OfType<AttributeNodeViewModel>()
                    .Where(a => attributes.Contains(a.Attribute?.GetName()))
                    .ToList()
                    .ForEach(a => { a.HighlightAssistant(); });

                treeViewModel.XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel
                    .Attributes
                    .OfType<ResourceNodeViewModel>()
                    .Where(r => attributes.Contains(r.ElementName))
                    .ToList()
                    .ForEach(r => { r.HighlightAssistant(); });
            }
        }

        /// <summary>
        /// Throws when no tree view exists, although the message names ProjectViewModel.
        /// </summary>
        public void RibbonEditMenuShow(string key)
        {
            if (this.TreeViewModel == null)
            {
                throw new Exception(
                    $"{nameof(RibbonEditMenuShow)}(): {nameof(this.ProjectViewModel)} not initialised");
            }

            RibbonEditMenuShow(this.EventAggregator, TreeViewModel.ProjectConfig, key);
        }

        /// <summary>
        /// Quietly does nothing when either the aggregator or the configuration is null. The
        /// published tuple pairs the key with false.
        /// </summary>
        public static void RibbonEditMenuShow(IEventAggregator eventAggregator,
            IProjectConfiguration projectConfiguration, string key)
        {
            if (eventAggregator == null || projectConfiguration == null)
            {
                return;
            }

            // The returned task is not awaited. Handlers run on the calling thread.
            eventAggregator.PublishOnCurrentThreadAsync(new Shared.Event.Event<Tuple<string, bool>>(
                new Tuple<string, bool>(key, false), EventType.CHANGE_RIBBON_MENU, projectConfiguration));
        }

        public void LockRibbonBar()
        {
            LockRibbonBar(EventAggregator, TreeViewModel.ProjectConfig);
        }

        /// <summary>
        /// Publishes a single ribbon edit disable event that is scoped to the given configuration.
        /// </summary>
        public static void LockRibbonBar(IEventAggregator eventAggregator,
            IProjectConfiguration projectConfiguration)
        {
            eventAggregator.PublishOnCurrentThreadAsync(new Events.Event(EventType.RIBBON_BAR_DISABLE_EDIT,
                projectConfiguration, null));
        }

        /// <summary>
        /// The ribbon lock is published first, then the event that switches file actions and opens
        /// the validation errors view.
        /// </summary>
        internal static void LockRibbonBarAndValidationErrors(IEventAggregator eventAggregator,
            IProjectConfiguration projectConfig)
        {
            LockRibbonBar(eventAggregator, projectConfig);
            eventAggregator.PublishOnCurrentThreadAsync(new Events.Event(
                EventType.RIBBONBAR_DISABLE_OR_ENABLE_FILE_ACTIONS_AND_OPEN_VALIDATION_ERRORS_VIEW, projectConfig,
                null));
        }

        public void LockRibbonBarAndTreeView()
        {
            LockRibbonBarAndTreeView(EventAggregator, TreeViewModel?.ProjectConfig);
        }

        /// <summary>
        /// The ribbon lock is published before the tree view edit lock.
        /// </summary>
        public static void LockRibbonBarAndTreeView(IEventAggregator eventAggregator,
            IProjectConfiguration projectConfiguration)
        {
            LockRibbonBar(eventAggregator, projectConfiguration);
            eventAggregator.PublishOnCurrentThreadAsync(
                new Events.Event(EventType.TREE_VIEW_DISABLE_EDIT, projectConfiguration, null));
        }

        public void UnlockAll()
        {
            UnlockAll(EventAggregator, TreeViewModel?.ProjectConfig);
        }

        /// <summary>
        /// A single event unlocks both the ribbon and the tree. The configuration may be null, and
        /// a null aggregator makes this a no-op.
        /// </summary>
        public static void UnlockAll(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration = null)
        {
            eventAggregator?.PublishOnCurrentThreadAsync(new Events.Event(EventType.UNLOCK_RIBBON_BAR_AND_TREE_VIEW,
                projectConfiguration, null));
        }

        /// <summary>
        /// Needs the project-view-model constructor, otherwise it throws.
        /// </summary>
        public void ShowAssistant(AssistantViewModel assistant)
        {
            if (this.ProjectViewModel == null)
            {
                throw new Exception(
                    $"{nameof(RibbonEditMenuShow)}(): {nameof(this.ProjectViewModel)} not initialised");
            }

            this.ProjectViewModel.ShowAssistant(assistant);
        }

        public void HideAssistant()
        {
            if (this.ProjectViewModel == null)
            {
                throw new Exception(
                    $"{nameof(RibbonEditMenuShow)}(): {nameof(this.ProjectViewModel)} not initialised");
            }

            this.ProjectViewModel.HideAssistant();
        }

        /// <summary>
        /// Searches from the first filtered root and reloads the node's name before returning it.
        /// When there is no root or no match, the literal "ELEMENT_NOT_FOUND" is returned instead.
        /// </summary>
        public string GetElementName(string elementPath)
        {
            XmlTreeModelElement element = this.TreeViewModel.RootElemenFilteredByElementPath
                .FirstOrDefault()?
                .SearchInChildren(elementPath);

            if (element != null)
            {
                element.ReloadNameAndIsConnected(false, false);
                return element.Name;
            }

            return "ELEMENT_NOT_FOUND";
        }

        /// <summary>
        /// Does nothing when the path resolves to no node.
        /// </summary>
        public void OpenContextMenu(string elementPath, List<string> subElementIds)
        {
            XmlTreeModelElement element = this.TreeViewModel.RootElemenFilteredByElementPath
                .FirstOrDefault()?
                .SearchInChildren(elementPath);

            if (element != null)
            {
                element.OpenContextMenu();
            }
        }

        public bool IsOpenProjectConfiguration(IProjectConfiguration projectConfiguration)
        {
            // Compares by reference, so it is also true when there is no tree view and the
            // argument is null.
            return this.TreeViewModel?.ProjectConfig == projectConfiguration;
        }
    }
}

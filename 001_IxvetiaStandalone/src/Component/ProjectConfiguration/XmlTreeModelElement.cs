namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Unity;
    using Ixvetia.Globalisation.Settings;
    using Ixvetia.Shared;
    using Ixvetia.Shared.ContextMenu;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Standalone.Shared.Dialogs;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex.Service;
    using Ixvetia.XmlModel.Model;
    using Ixvetia.XmlModel.Model.SimpleType;

    /// <summary>
    /// A node of the project tree: one XML element of the project configuration with its tree children
    /// (resource bundles are shown in the attribute list, not in the tree), its name, expansion and
    /// selection state and its context menu.
    /// </summary>
    public class XmlTreeModelElement : PropertyChangedBase
    {
        /// <summary>
        /// Names of the elements per project configuration; generating a name walks references, so it is
        /// done once per element until the project is reloaded or the element is renamed.
        /// </summary>
        private static readonly ConcurrentDictionary<IProjectConfiguration, ConcurrentDictionary<IXmlElement, string>> _LoadedNames = new ConcurrentDictionary<IProjectConfiguration, ConcurrentDictionary<IXmlElement, string>>();

        private ObservableCollection<XmlTreeModelElement> _Children;
        private bool _IsExpanded;
        private bool _IsSelected;
        private bool _IsMultiSelected;
        private bool _IsEnabled = true;
        private bool _HasElementNoMissingSubelements = true;

        public XmlTreeModelElement(ConfigurationProfile configurationProfile, XmlTreeViewService xmlTreeViewService, XmlTreeModelElement parent, IXmlElement element, IEventAggregator eventAggregator, IProjectConfiguration projectConfig)
        {
            ConfigurationProfile = configurationProfile;
            XmlTreeViewService = xmlTreeViewService;
            ParentElement = parent;
            Element = element;
            EventAggregator = eventAggregator;
            ProjectConfig = projectConfig;
        }

        #region Properties

        public ConfigurationProfile ConfigurationProfile { get; }

        public XmlTreeViewService XmlTreeViewService { get; }

        public IEventAggregator EventAggregator { get; }

        public IProjectConfiguration ProjectConfig { get; }

        public IXmlElement Element { get; }

        public XmlTreeModelElement ParentElement { get; }

        public INotificationService NotificationService => XmlTreeViewService?.NotificationService;

        public IMessageDialogService MessageDialogService => XmlTreeViewService?.MessageDialogService;

        public SchemaElementNode SchemaElement => Element == null ? null : ProjectConfig?.XsdModel?.GetSchemaElementFromNode(Element);

        /// <summary>
        /// The tree children, created on first use from the element's children that are not resource bundles.
        /// </summary>
        public ObservableCollection<XmlTreeModelElement> Children
        {
            get
            {
                if (_Children == null)
                {
                    _Children = new ObservableCollection<XmlTreeModelElement>(CreateChildren());
                }
                return _Children;
            }
        }

        public string Name
        {
            get
            {
                if (Element == null || ProjectConfig?.BralemexSchema == null)
                {
                    return Element?.Name;
                }
                var names = _LoadedNames.GetOrAdd(ProjectConfig, p => new ConcurrentDictionary<IXmlElement, string>());
                return names.GetOrAdd(Element, e => GetElementName(GlobalisationSettings.Instance.Language, ConfigurationProfile?.IsDebugMode == true, ProjectConfig, e, true, ConfigurationProfile?.ProjectLanguage));
            }
        }

        public int IndexInParent => ParentElement == null ? 0 : ParentElement.Children.IndexOf(this);

        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsMultiSelected
        {
            get { return _IsMultiSelected; }
            set
            {
                _IsMultiSelected = value;
                NotifyOfPropertyChange(() => IsMultiSelected);
            }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        /// <summary>
        /// False when the element lacks sub-elements the schema requires; refreshed with the addable positions.
        /// </summary>
        public bool HasElementNoMissingSubelements
        {
            get { return _HasElementNoMissingSubelements; }
            private set
            {
                _HasElementNoMissingSubelements = value;
                NotifyOfPropertyChange(() => HasElementNoMissingSubelements);
            }
        }

        /// <summary>
        /// The context menu of the element: the entries of every element action for the current selection,
        /// enriched by the context menu enrichers.
        /// </summary>
        public List<ContextMenuElement> ContextItems
        {
            get
            {
                var contextItems = new List<ContextMenuElement>();
                var allSelectedItems = XmlTreeViewService?.XmlTreeViewSelectionService?.SelectedItems?.ToList() ?? new List<XmlTreeModelElement>();
                if (!allSelectedItems.Contains(this))
                {
                    allSelectedItems.Add(this);
                }
                var esriConnectorProjectConnectionManager = XmlTreeViewService?.Container?.Resolve<EsriConnectorProjectConnectionManager>();
                new ContextMenuActionsFactory().GetElementContextMenuActions()
                    .ForEach(a => a.AddToContextMenuListIfNecessary(XmlTreeViewService, this, allSelectedItems, esriConnectorProjectConnectionManager, contextItems));
                new ContextMenuElementEnricher().EnrichContextMenuElements(this, allSelectedItems, contextItems);
                return contextItems;
            }
        }

        /// <summary>
        /// Names of the resource bundles the schema allows below this element.
        /// </summary>
        public List<string> PossibleResourcesNames
        {
            get
            {
                if (Element == null || ProjectConfig?.XsdModel == null || SchemaElement == null)
                {
                    return new List<string>();
                }
                return new BralemexSchemaResourceService().GetPossibleResourceNames(ProjectConfig.XsdModel, Element).Select(r => r.Name).ToList();
            }
        }

        public string MapIdFromThisOrParent => ProjectConfig?.BralemexSchema?.GetParentMapServiceId(Element)?.ToLower();

        public string LayerIdentifierFromThisOrParent => ProjectConfig?.BralemexSchema?.GetParentLayerId(Element, true)?.Item1;

        public bool IsServiceOrLayerOrFromParentConnected
        {
            get
            {
                var decorator = ProjectConfig?.ConnectorNamesDecorator;
                var mapId = MapIdFromThisOrParent;
                if (decorator == null || string.IsNullOrEmpty(mapId))
                {
                    return false;
                }
                return decorator.IsMapServiceConnected(mapId, out _);
            }
        }

        #endregion Properties

        #region Names

        public static void InvalidateLoadedNamesCache(IProjectConfiguration projectConfiguration)
        {
            if (projectConfiguration != null)
            {
                _LoadedNames.TryRemove(projectConfiguration, out _);
            }
        }

        public static string GetElementName(string language, bool isDebugMode, IProjectConfiguration projectConfiguration, IXmlElement element, bool generateReferences, string projectLanguage)
        {
            var name = projectConfiguration.BralemexSchema.GenerateNodeName(projectConfiguration, element, language, projectLanguage, generateReferences);
            return isDebugMode ? $"{name} [{element.Name}]" : name;
        }

        /// <summary>
        /// Generates the names again (of the element, and of the subtree when recursive, through the window's
        /// reload queue) and tells the view; with reloadIsConnected the connection state is announced too.
        /// </summary>
        public void ReloadNameAndIsConnected(bool recursive = true, bool reloadIsConnected = true)
        {
            if (recursive && XmlTreeViewService?.ReloadElementNamePropertiesService != null)
            {
                XmlTreeViewService.ReloadElementNamePropertiesService.ReloadElementRecursive(this, false, true, reloadIsConnected);
                return;
            }
            ReloadName();
            if (reloadIsConnected)
            {
                UpdateIsConnected();
            }
        }

        /// <summary>
        /// Drops the cached name and tells the view.
        /// </summary>
        public void ReloadName()
        {
            if (ProjectConfig != null && Element != null && _LoadedNames.TryGetValue(ProjectConfig, out var names))
            {
                names.TryRemove(Element, out _);
            }
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => NotifyOfPropertyChange(() => Name));
        }

        public void UpdateIsConnected()
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => NotifyOfPropertyChange(() => IsServiceOrLayerOrFromParentConnected));
        }

        /// <summary>
        /// The schema documentation of the element.
        /// </summary>
        public string ToolTip => SchemaElement == null ? null : ProjectConfig?.BralemexSchema?.GetNodeDocumentationByAnnotation(SchemaElement, GlobalisationSettings.Instance.Language, true);

        #endregion Names

        #region Children

        private List<XmlTreeModelElement> CreateChildren()
        {
            if (Element == null)
            {
                return new List<XmlTreeModelElement>();
            }
            var resourceService = new BralemexSchemaResourceService();
            return Element.Children
                .Where(c => ProjectConfig?.XsdModel == null || !resourceService.IsResourceBundle(ProjectConfig.XsdModel, c))
                .Select(CreateChild)
                .ToList();
        }

        private XmlTreeModelElement CreateChild(IXmlElement child)
        {
            var element = new XmlTreeModelElement(ConfigurationProfile, XmlTreeViewService, this, child, EventAggregator, ProjectConfig);
            XmlTreeViewService?.Container?.BuildUp(element);
            return element;
        }

        /// <summary>
        /// Builds the tree children again from the XML element, keeping the nodes of elements that are
        /// still there (so their expansion and selection stay).
        /// </summary>
        public void RefreshChildren()
        {
            if (_Children == null)
            {
                NotifyOfPropertyChange(() => Children);
                return;
            }
            var resourceService = new BralemexSchemaResourceService();
            var existing = _Children.ToList();
            var refreshed = Element.Children
                .Where(c => ProjectConfig?.XsdModel == null || !resourceService.IsResourceBundle(ProjectConfig.XsdModel, c))
                .Select(c => existing.FirstOrDefault(e => e.Element == c) ?? CreateChild(c))
                .ToList();
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                _Children.Clear();
                refreshed.ForEach(_Children.Add);
                NotifyOfPropertyChange(() => Children);
            });
        }

/// <summary>
        /// This node and all nodes below it, level by level.
        /// </summary>
        public List<XmlTreeModelElement> GetChildrenRecursiveBreadthFirst()
        {
            var result = new List<XmlTreeModelElement>();
            var level = new List<XmlTreeModelElement> { this };
            while (level.Count > 0)
            {
                result.AddRange(level);
                level = level.SelectMany(e => e.Children).ToList();
            }
            return result;
        }

        /// <summary>
        /// The number of nodes of this subtree (this one included).
        /// </summary>
        public int NrSubElements => 1 + Children.Sum(c => c.NrSubElements);

        /// <summary>
        /// Nodes of the resource bundles below the element (the tree itself does not show them).
        /// </summary>
        public List<XmlTreeModelElement> ResourceBundleChildren
        {
            get
            {
                if (Element == null || ProjectConfig?.XsdModel == null)
                {
                    return new List<XmlTreeModelElement>();
                }
                var resourceService = new BralemexSchemaResourceService();
                return Element.Children.Where(c => resourceService.IsResourceBundle(ProjectConfig.XsdModel, c)).Select(CreateChild).ToList();
            }
        }

        /// <summary>
        /// Shows a child that was added to the element: the tree gets it, opens and selects it, and the
        /// document is validated.
        /// </summary>
        public void ChildrenHasBeenCreated(IXmlElement newXmlElement)
        {
            RefreshChildren();
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                IsExpanded = true;
                var created = Children.FirstOrDefault(c => c.Element == newXmlElement);
                if (created != null)
                {
                    created.IsSelected = true;
                }
            });
            _ = RefreshElementAndValidateDocumentAsync(false, true, false, true);
        }

        /// <summary>
        /// After an attribute change: the names of the subtree are generated again and the document is validated.
        /// </summary>
        public void ValidateXmlAndReloadNamesInTree()
        {
            ReloadNameAndIsConnected();
            Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, ProjectConfig);
        }

        /// <summary>
        /// Builds the whole subtree again from the XML elements.
        /// </summary>
        public void ReloadChildrenRecursive()
        {
            RefreshChildren();
            Children.ToList().ForEach(c => c.ReloadChildrenRecursive());
        }

        /// <summary>
        /// Refreshes the node (or its parent when refreshFromParent): its children are built again from the XML
        /// (with deleteFollowingSiblingsFromView as new nodes, dropping the old ones), it is optionally expanded,
        /// names are generated again for the tree view, and the document is validated unless validateDocument is false.
        /// </summary>
        public async Task RefreshElementAndValidateDocumentAsync(bool refreshFromParent = false, bool setIsExpanded = false, bool deleteFollowingSiblingsFromView = false, bool isFromProjectTreeView = false, bool validateDocument = true)
        {
            var toRefresh = refreshFromParent && ParentElement != null ? ParentElement : this;
            if (deleteFollowingSiblingsFromView && toRefresh._Children != null)
            {
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => toRefresh._Children.Clear());
            }
            toRefresh.ReloadChildrenRecursive();
            if (setIsExpanded)
            {
                toRefresh.IsExpanded = true;
            }
            if (isFromProjectTreeView)
            {
                toRefresh.ReloadNameAndIsConnected();
            }
            GetAddablePositionsAndRefreshHasElementNoMissingSubelements();
            if (validateDocument)
            {
                await ValidateDocumentAgainstSchemaAsync();
            }
        }

        /// <summary>
        /// Validates the whole document against the schema and the custom validators.
        /// </summary>
        public async Task ValidateDocumentAgainstSchemaAsync(bool removeResourcesIfEmpty = true)
        {
            await Common.ValidateAgainstSchemaThreaded(NotificationService, ConfigurationProfile, ProjectConfig, removeResourcesIfEmpty);
        }

        /// <summary>
        /// The node of the document element this node belongs to.
        /// </summary>
        public XmlTreeModelElement RootElement => ParentElement == null ? this : ParentElement.RootElement;

        /// <summary>
        /// The node of the element below this node (opening the nodes on the way when expand); with
        /// loadChildren false only nodes that the tree has already built are searched.
        /// </summary>
        public XmlTreeModelElement SearchXmlTreeModelElementByXmlElement(IXmlElement element, bool expand = true, bool loadChildren = true)
        {
            if (element == null)
            {
                return null;
            }
            if (Element == element)
            {
                return this;
            }
            // only the children on the way from this node to the element are searched
            if (!element.ElementsRootToThis.Contains(Element) || (!loadChildren && _Children == null))
            {
                return null;
            }
            foreach (var child in Children.ToList())
            {
                var found = child.SearchXmlTreeModelElementByXmlElement(element, expand, loadChildren);
                if (found != null)
                {
                    if (expand)
                    {
                        IsExpanded = true;
                    }
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the node of a removed child out of the tree (the XML element is removed by the caller).
        /// </summary>
        public void RemoveChildElement(XmlTreeModelElement child)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => _Children?.Remove(child));
        }

        /// <summary>
        /// Generates the names of the whole tree again (names can come from referenced elements).
        /// </summary>
        public void ReloadAllNamesInTree(bool reloadIsConnected = true)
        {
            RootElement.ReloadNameAndIsConnected(true, reloadIsConnected);
        }

        public void RequestBackgroundValidationOfDocument()
        {
            Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, ProjectConfig);
        }

        /// <summary>
        /// True when this element or an element below it is referenced by an element outside the given ones
        /// (and outside their subtrees).
        /// </summary>
        public bool CalculateHasReferencesOrChildReferences(HashSet<IXmlElement> ignoredElements)
        {
            return GetReferencesToThisElement(true).Any(r => !ignoredElements.Any(i => r.Item1.Element == i || r.Item1.Element.ElementsRootToThis.Contains(i)));
        }

        /// <summary>
        /// The node of the element at the given element path (as IXmlElement.SearchElementByElementPath
        /// reads it) below this node, or null.
        /// </summary>
        public XmlTreeModelElement SearchInChildren(string elementPath)
        {
            var element = Element?.SearchElementByElementPath(elementPath, Element, true, true);
            return SearchXmlTreeModelElementByXmlElement(element, false);
        }

        public IXmlElement AddChildElement(IXmlElement element, int position)
        {
            var added = Element.AddChildElement(element, position);
            RefreshChildren();
            return added;
        }

        /// <summary>
        /// The schema positions at which each allowed child can be added; an element that the schema finds
        /// incomplete is marked as missing sub-elements.
        /// </summary>
        public Dictionary<string, int> GetAddablePositionsAndRefreshHasElementNoMissingSubelements()
        {
            if (Element == null || ProjectConfig?.XmlModel == null)
            {
                return new Dictionary<string, int>();
            }
            HasElementNoMissingSubelements = ProjectConfig.XmlModel.IsElementValidBySubElements(Element);
            return ProjectConfig.XmlModel.GetAddablePosition(Element);
        }

        /// <summary>
        /// Command of the context menu "add" entries: adds the element named in the NewItemCommandParameter
        /// at its position, with its required sub-elements and resources, and selects it.
        /// </summary>
        public Task<int> ExecuteNewElement(object parameter)
        {
            var newItem = parameter as NewItemCommandParameter;
            if (newItem == null)
            {
                return Task.FromResult(0);
            }
            IXmlElement added;
            using (Element.GroupHistory(newItem.ElementName))
            {
                added = ProjectConfig.BralemexSchema.AddElementToParentWithSubElementsAndResources(ProjectConfig.XmlModel, newItem.ElementName, Element, newItem.Position, true, ProjectConfig.ProjectconfigurationType);
            }
            RefreshChildren();
            IsExpanded = true;
            var addedNode = Children.FirstOrDefault(c => c.Element == added);
            if (addedNode != null)
            {
                addedNode.IsSelected = true;
            }
            _ = RefreshElementAndValidateDocumentAsync(false, true, false, true);
            return Task.FromResult(0);
        }

        #endregion Children

        #region Expansion

        public async Task ExpandRecursive(bool expand)
        {
            await Task.Run(() => SetIsExpandedRecursive(expand));
        }

        private void SetIsExpandedRecursive(bool expand)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => IsExpanded = expand);
            Children.ToList().ForEach(c => c.SetIsExpandedRecursive(expand));
        }

        /// <summary>
        /// True when this node and every node below it with children already has the expansion state asked for.
        /// </summary>
        public bool IsAlreadyExpanded(bool expanded)
        {
            if (Element.ChildrenCount > 0 && IsExpanded != expanded)
            {
                return false;
            }
            return _Children == null ? !expanded : _Children.All(c => c.IsAlreadyExpanded(expanded));
        }

        /// <summary>
        /// Expands every parent up to the root so that this node is visible.
        /// </summary>
        public void ExpandBottomUp()
        {
            var parent = ParentElement;
            while (parent != null)
            {
                parent.IsExpanded = true;
                parent = parent.ParentElement;
            }
        }

        #endregion Expansion

        #region Assistant

        /// <summary>
        /// Shows the node as the one the assistant points at: visible, selected and with its context menu loaded.
        /// </summary>
        public void HighlightAssistant()
        {
            ExpandBottomUp();
            IsSelected = true;
        }

        public void OpenContextMenu()
        {
            HighlightAssistant();
            NotifyOfPropertyChange(() => ContextItems);
        }

        #endregion Assistant

        #region References

        /// <summary>
        /// The nodes whose key-reference attributes point at this element (with includeChildren, also at an
        /// element below it), with the name of the referencing attribute.
        /// </summary>
        public IEnumerable<Tuple<XmlTreeModelElement, string>> GetReferencesToThisElement(bool includeChildren = true)
        {
            var result = new List<Tuple<XmlTreeModelElement, string>>();
            var root = this;
            while (root.ParentElement != null)
            {
                root = root.ParentElement;
            }
            var targets = includeChildren ? new HashSet<IXmlElement>(Element.GetChildrenRecursiveDeepSearch()) { Element } : new HashSet<IXmlElement> { Element };
            CollectReferences(root, targets, result);
            return result;
        }

        private void CollectReferences(XmlTreeModelElement node, HashSet<IXmlElement> targets, List<Tuple<XmlTreeModelElement, string>> result)
        {
            var schemaElement = node.SchemaElement;
            if (schemaElement != null)
            {
                foreach (var attribute in schemaElement.Attributes.Where(a => a.Restriction is SchemaRestrictionReferenceKeys && node.Element.HasAttribute(a.GetName())))
                {
                    if (ProjectConfig.XmlModel.GetKeyRefTargets(node.Element, attribute).Any(t => targets.Contains(t.TargetElement)))
                    {
                        result.Add(new Tuple<XmlTreeModelElement, string>(node, attribute.GetName()));
                    }
                }
            }
            node.Children.ToList().ForEach(c => CollectReferences(c, targets, result));
        }

        #endregion References

        #region Checking

        private bool _IsCheckable;
        private bool _IsChecked;

        /// <summary>
        /// True while a check handler (CheckElementsService) offers this element for checking.
        /// </summary>
        public bool IsCheckable
        {
            get { return _IsCheckable; }
            set
            {
                _IsCheckable = value;
                NotifyOfPropertyChange(() => IsCheckable);
            }
        }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
            }
        }

        public List<XmlTreeModelElement> CheckedElementsRecursive
        {
            get
            {
                var result = new List<XmlTreeModelElement>();
                if (IsCheckable && IsChecked)
                {
                    result.Add(this);
                }
                if (_Children != null)
                {
                    _Children.ToList().ForEach(c => result.AddRange(c.CheckedElementsRecursive));
                }
                return result;
            }
        }

        /// <summary>
        /// Sets, in the background, which nodes of this subtree are checkable; with resetIsChecked the
        /// check marks are cleared too.
        /// </summary>
        public void SetIsCheckableRecursiveThreaded(Func<XmlTreeModelElement, bool> isCheckable, bool resetIsChecked)
        {
            Task.Run(() => SetIsCheckableRecursive(isCheckable, resetIsChecked));
        }

        private void SetIsCheckableRecursive(Func<XmlTreeModelElement, bool> isCheckable, bool resetIsChecked)
        {
            var checkable = isCheckable(this);
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                IsCheckable = checkable;
                if (resetIsChecked)
                {
                    IsChecked = false;
                }
            });
            Children.ToList().ForEach(c => c.SetIsCheckableRecursive(isCheckable, resetIsChecked));
        }

        #endregion Checking
    }
}

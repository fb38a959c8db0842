namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Unity;
    using Ixvetia.Shared;
    using Ixvetia.Shared.LoggerAdapter;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Shared.XmlAdapter.History.Events;
    using Ixvetia.Shared.XmlAdapter.History.Service;
    using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
    using Ixvetia.Standalone.Shared.Dialogs;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Model.Properties;

    /// <summary>
    /// The tree's service: it builds the tree's nodes and shows in them undo and redo (007's history items, published by
    /// the window's history service on the window's aggregator) and the changes of the layer mapping and the edit-layers
    /// wizard, which publish the same events there.
    /// </summary>
    public class XmlTreeViewService : IHandle<ReloadXmlChildrenEvent>, IHandle<ReloadXmlElementAttributeEvent>
    {
        private readonly log4net.ILog _Logger = new DefaultLoggerAdapter<XmlTreeViewService>();

        #region 属性（Properties）

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public UnityContainer Container { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public IDeleteReferencesViewModel DeleteReferencesViewModel { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public XmlTreeViewSelectionService XmlTreeViewSelectionService { get; set; }

        [Dependency]
        public ReloadElementNamePropertiesService ReloadElementNamePropertiesService { get; set; }

        [Dependency]
        public XmlElementHistoryService XmlElementHistoryService { get; set; }

        /// <summary>
        /// The root node built by CreateXmlTreeModelElementRootElement: the events of elements of its document are shown.
        /// </summary>
        public XmlTreeModelElement RootElement { get; private set; }

        /// <summary>
        /// The selection of the service's tree (set by XmlTreeViewModel), which follows the events with its attribute list.
        /// </summary>
        public XmlTreeViewSelectionElementService XmlTreeViewSelectionElementService { get; set; }

        #endregion

        #region 公有方法（Public Methods）

        public ResourceNodeViewModel CreateResourceNodeViewModelAndSubscribeEvents(XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService, List<XmlTreeModelElement> selectedItems, string elementName)
        {
            // The project configuration is taken from the last selected item. A null selection
            // list gives a null configuration and a null element list, and null items give null
            // elements.
            return XmlTreeViewService.CreateResourceNodeViewModelAndSubscribeEvents(
                Container,
                ConfigurationProfile,
                EventAggregator,
                selectedItems?.LastOrDefault()?.ProjectConfig,
                xmlTreeViewSelectionElementAttributesService,
                selectedItems,
                selectedItems?.Select(i => i?.Element).ToList(),
                elementName);
        }

        /// <summary>
        /// Order matters: the constructor runs before BuildUp, so it cannot use the [Dependency]
        /// properties. Subscribing last means no event reaches the model before injection is done.
        /// </summary>
        public static ResourceNodeViewModel CreateResourceNodeViewModelAndSubscribeEvents(
            UnityContainer container,
            ConfigurationProfile configurationProfile,
            IEventAggregator eventAggregator,
            IProjectConfiguration projectConfiguration,
            XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService,
            List<XmlTreeModelElement> selectedItems,
            List<IXmlElement> selectedItemElements,
            string elementName)
        {
            ResourceNodeViewModel resourceNodeViewModel = new ResourceNodeViewModel(configurationProfile, xmlTreeViewSelectionElementAttributesService, selectedItems, selectedItemElements, projectConfiguration, elementName);
            container.BuildUp(resourceNodeViewModel);

            eventAggregator.Subscribe(resourceNodeViewModel);

            return resourceNodeViewModel;
        }

        public AttributeNodeViewModel CreateAttributeNodeViewModelAndSubscribeEvents(
            XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService,
            List<XmlTreeModelElement> selectedItems,
            AttributeNodeBase attribute,
            bool isElementContent)
        {
            // Same derivation as for resource nodes: the configuration comes from the last
            // selected item, and null selections pass through as null.
            return XmlTreeViewService.CreateAttributeNodeViewModelAndSubscribeEvents(
                Container,
                ConfigurationProfile,
                EventAggregator,
                selectedItems?.LastOrDefault()?.ProjectConfig,
                xmlTreeViewSelectionElementAttributesService,
                selectedItems,
                selectedItems?.Select(i => i?.Element).ToList(),
                attribute,
                isElementContent);
        }

        /// <summary>
        /// Same sequence as for resource nodes: construct, inject properties, then subscribe.
        /// </summary>
        public static AttributeNodeViewModel CreateAttributeNodeViewModelAndSubscribeEvents(
            UnityContainer container,
            ConfigurationProfile configurationProfile,
            IEventAggregator eventAggregator,
            IProjectConfiguration projectConfiguration,
            XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService,
            List<XmlTreeModelElement> selectedItems,
            List<IXmlElement> selectedItemElements,
            AttributeNodeBase attribute,
            bool isElementContent)
        {
            AttributeNodeViewModel attributeNodeViewModel = new AttributeNodeViewModel(configurationProfile, projectConfiguration, xmlTreeViewSelectionElementAttributesService, selectedItems, selectedItemElements, attribute, isElementContent);
            container.BuildUp(attributeNodeViewModel);

            eventAggregator.Subscribe(attributeNodeViewModel);
            return attributeNodeViewModel;
        }

        /// <summary>
        /// Builds the tree root from the document element and passes this service to it; the service keeps the root and
        /// is subscribed to the window's aggregator (the root itself is not), to show the events of its document in it.
        /// projectConfig, its XmlModel and its XMLDocument must all be non-null.
        /// </summary>
        public XmlTreeModelElement CreateXmlTreeModelElementRootElement(IProjectConfiguration projectConfig)
        {
            // 清除矢量数据源的名称的缓存，防止重新加载工程配置后，仍然从缓存获得重名的矢量数据源名称。
            XmlTreeModelElement.InvalidateLoadedNamesCache(projectConfig);

            XmlTreeModelElement xmlTreeModelElementRootDocument = new XmlTreeModelElement(ConfigurationProfile, this, null, projectConfig.XmlModel.XMLDocument.DocumentElement, EventAggregator, projectConfig);
            // The root gets property injection here but, unlike the node view models, is not
            // subscribed to the event aggregator.
            Container.BuildUp(xmlTreeModelElementRootDocument);
            RootElement = xmlTreeModelElementRootDocument;
            EventAggregator.Subscribe(this);
            return xmlTreeModelElementRootDocument;
        }

        /// <summary>
        /// The children of an element of the tree's document changed: its node is built again as for ElementChanged
        /// (XmlTreeViewModel), the document is validated, and the tree selects the child.
        /// </summary>
        public Task HandleAsync(ReloadXmlChildrenEvent message, CancellationToken cancellationToken)
        {
            if (message.XmlElement?.RootParent == RootElement.Element)
            {
                _ = RootElement.SearchXmlTreeModelElementByXmlElement(message.XmlElement, false, false)?.RefreshElementAndValidateDocumentAsync(false, false, false, true, false);
                RootElement.RequestBackgroundValidationOfDocument();
                XmlTreeViewSelectionElementService?.HandleXmlElementHistoryEvent(message.XmlElement, message.ChildElement);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// An attribute of an element of the tree's document changed: its node is refreshed as the attribute list refreshes
        /// it after an edit (names generated again, the document validated), and the attribute list is built again when
        /// the element is the selected one.
        /// </summary>
        public Task HandleAsync(ReloadXmlElementAttributeEvent message, CancellationToken cancellationToken)
        {
            if (message.XmlElement?.RootParent == RootElement.Element)
            {
                RootElement.SearchXmlTreeModelElementByXmlElement(message.XmlElement, false, false)?.ValidateXmlAndReloadNamesInTree();
                if (XmlTreeViewSelectionElementService?.SelectedElement?.Element == message.XmlElement)
                {
                    // the selected element set again builds the attribute list again (the setter's UpdateProperties)
                    XmlTreeViewSelectionElementService.SelectedElement = XmlTreeViewSelectionElementService.SelectedElement;
                }
            }
            return Task.CompletedTask;
        }

        #endregion
    }
}

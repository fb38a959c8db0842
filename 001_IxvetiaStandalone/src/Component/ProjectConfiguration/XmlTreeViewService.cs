namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System.Collections.Generic;
    using System.Linq;
    using Caliburn.Micro;
    using Unity;
    using Ixvetia.Shared;
    using Ixvetia.Shared.LoggerAdapter;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Shared.XmlAdapter.History.Service;
    using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
    using Ixvetia.Standalone.Shared.Dialogs;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Model.Properties;

    public class XmlTreeViewService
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
        /// Builds the tree root from the document element and passes this service to it.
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
            return xmlTreeModelElementRootDocument;
        }

        #endregion
    }
}

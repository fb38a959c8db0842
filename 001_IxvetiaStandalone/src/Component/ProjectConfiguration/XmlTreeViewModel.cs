namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Caliburn.Micro;
    using Unity;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Exceptions;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.EditAllCommonGroundProjectList;
    using Ixvetia.Standalone.Component.ExtentDialog;
    using Ixvetia.Standalone.Component.Project;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
    using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
    using Ixvetia.Standalone.Shared.Assistant;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Standalone.Shared.Controls.FilterTextBox;
    using Ixvetia.Standalone.Shared.Dialogs;
    using Ixvetia.Standalone.Shared.Event;
    using Ixvetia.Standalone.Shared.Helper;
    using Ixvetia.UmDb;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex.Service;
    using Ixvetia.XmlModel.XmlCommonGround;

    /// <summary>
    /// View model of XmlTreeView: one loaded project configuration (project, application or special
    /// configuration) shown as a tree, with the services that select, edit, validate, check and save it.
    /// </summary>
    public class XmlTreeViewModel : GlobalisedScreen, IDragDropable,
        IHandle<Ixvetia.Standalone.Events.Event>,
        IHandle<Event<Tuple<XmlTreeModelElement, IXmlElement>>>,
        IHandle<Event<Tuple<XmlTreeModelElement, List<IXmlElement>>>>,
        IHandle<Event<BaseCheckElementHandler>>,
        IHandle<Event<List<IXmlElement>>>,
        IHandle<Event<XmlTreeModelElement>>
    {
        private string _Title;
        private bool _HasChanges;
        private List<XmlTreeModelElement> _RootElemenFilteredByElementPath;
        private AssistantViewModel _AssistantViewModel;
        private TakeTocFromServiceViewModel _TakeTocFromServiceViewModel;
        private XmlTreeViewCommonGroundService _XmlTreeViewCommonGroundService;

        /// <summary>
        /// Loads the file into its project configuration (the form ProjectService.DoLoadProject registers for
        /// a project that is no common ground project).
        /// </summary>
        public XmlTreeViewModel(IEventAggregator eventAggregator, ProjectService projectService, string filePath)
            : this(eventAggregator, projectService, filePath, null)
        {
        }

        /// <summary>
        /// Loads the file into its project configuration (or takes the configuration of the edit-all common
        /// ground project) and builds the tree; a file that cannot be loaded throws XmlSchemaException.
        /// </summary>
        public XmlTreeViewModel(IEventAggregator eventAggregator, ProjectService projectService, string filePath, IProjectConfiguration projectConfigurationFromEditAllCommonElementsProject)
        {
            EventAggregator = eventAggregator;
            ProjectService = projectService;
            FilePath = filePath;
            Container = projectService.Container;
            ConfigurationProfile = projectService.ConfigurationProfile;
            NotificationService = Container.Resolve<INotificationService>();
            MessageDialogService = Container.Resolve<IMessageDialogService>();
            UserManagementService = projectService.UserManagementService;
            EsriConnectorProjectConnectionManager = projectService.EsriProjectConnectionManager;
            CommonSharedProjectConfigurationContainer = Container.Resolve<CommonGroundProjectConfigurationContainer>();
            Database = projectService.ProjectConfigurationDatabase;

            ProjectConfig = projectConfigurationFromEditAllCommonElementsProject ?? LoadProjectConfiguration(projectService, filePath);

            XmlTreeViewService = Container.Resolve<XmlTreeViewService>();
            XmlTreeViewSelectionElementService = new XmlTreeViewSelectionElementService(this);
            XmlTreeViewService.XmlTreeViewSelectionElementService = XmlTreeViewSelectionElementService;
            XmlTreeViewSelectionElementAttributesService = new XmlTreeViewSelectionElementAttributesService(this);
            XmlTreeViewValidationErrorsWarningsService = new XmlTreeViewValidationErrorsWarningsService(this);
            // the error and warning lists (and the publish check) follow each validation of the configuration
            ProjectConfig.XmlModel.ValidationErrorsChanged += XmlTreeViewValidationErrorsWarningsService.XmlModel_ValidationErrorsChanged;
            XmlTreeViewProjectService = new XmlTreeViewProjectService(this);
            CheckElementsService = new CheckElementsService(this);
            FilterTextBoxViewModel = new FilterTextBoxViewModel(() => Title);

            if (ProjectConfig is CommonGroundProjectConfiguration commonGround)
            {
                EditAllCommonGroundProjectListViewModel = Container.Resolve<EditAllCommonGroundProjectListViewModel>();
                // the opened projects are validated after each synchronisation with the common ground
                _XmlTreeViewCommonGroundService = Container.Resolve<XmlTreeViewCommonGroundService>();
                commonGround.XmlCommonGroundService.CommonGroundHasBeenSynchronised += CommonGroundHasBeenSynchronised;
            }

            RootElement = XmlTreeViewService.CreateXmlTreeModelElementRootElement(ProjectConfig);
            StartElementFilterSelectionChanged(null);
            DisplayName = ProjectConfig.GetProjectName(ConfigurationProfile?.ProjectLanguage) ?? System.IO.Path.GetFileNameWithoutExtension(filePath);

            EventAggregator.Subscribe(this);
        }

        private IProjectConfiguration LoadProjectConfiguration(ProjectService projectService, string filePath)
        {
            var projectConfiguration = projectService.ProjectConfigurationDatabase.OpenProjectConfiguration(filePath, CommonSharedProjectConfigurationContainer?.CommonGroundProjectConfiguration);
            Exception loadException = null;
            projectConfiguration.Load(projectService.ProjectConfigurationDatabase.XsdModelBase, projectService.XmlCache, (fileName, exception) => loadException = exception, () => { });
            if (loadException != null || projectConfiguration.XmlModel?.XMLDocument?.DocumentElement == null)
            {
                projectService.ProjectConfigurationDatabase.CloseProjectConfiguration(filePath);
                if (loadException is XmlSchemaException)
                {
                    throw loadException;
                }
                throw new XmlSchemaException(loadException?.Message ?? filePath, loadException);
            }
            return projectConfiguration;
        }

        #region Properties

        public UnityContainer Container { get; }

        public IEventAggregator EventAggregator { get; }

        public ProjectService ProjectService { get; }

        public ConfigurationProfile ConfigurationProfile { get; }

        public INotificationService NotificationService { get; }

        public IMessageDialogService MessageDialogService { get; }

        public UserManagementService UserManagementService { get; }

        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; }

        public CommonGroundProjectConfigurationContainer CommonSharedProjectConfigurationContainer { get; }

        public IProjectConfiguration ProjectConfig { get; }

        /// <summary>
        /// The database the configuration was opened in (its schema and the other opened configurations).
        /// </summary>
        public ProjectConfigurationDatabase Database { get; }

        public string FilePath { get; }

        public string WOProjectId => ProjectConfig?.WOProjectID;

        /// <summary>
        /// Unsaved changes of the configuration; the window's title star and save entries follow (ShellViewModel).
        /// </summary>
        public bool HasChanges
        {
            get { return _HasChanges; }
            set
            {
                _HasChanges = value;
                NotifyOfPropertyChange(() => HasChanges);
                DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Ixvetia.Standalone.Events.Event(EventType.ProjectIsEdited, ProjectConfig));
            }
        }

        /// <summary>
        /// The localisation key of the tree's title (e.g. the ribbon entry that filtered it).
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        public XmlTreeViewService XmlTreeViewService { get; }

        public XmlTreeViewSelectionElementService XmlTreeViewSelectionElementService { get; }

        public XmlTreeViewSelectionElementAttributesService XmlTreeViewSelectionElementAttributesService { get; }

        public XmlTreeViewValidationErrorsWarningsService XmlTreeViewValidationErrorsWarningsService { get; }

        public XmlTreeViewProjectService XmlTreeViewProjectService { get; }

        public CheckElementsService CheckElementsService { get; }

        public FilterTextBoxViewModel FilterTextBoxViewModel { get; }

        public AttributeAndResourceListViewModel AttributeAndResourceListViewModel => XmlTreeViewSelectionElementAttributesService.AttributeAndResourceListViewModel;

        public EditAllCommonGroundProjectListViewModel EditAllCommonGroundProjectListViewModel { get; }

        public ExtentDialogViewModel ExtentDialogViewModel => Container.Resolve<ExtentDialogViewModel>();

        public AddArcGisServiceByWizardViewModel AddArcGisServiceByWizardViewModel => Container.Resolve<AddArcGisServiceByWizardViewModel>();

        /// <summary>
        /// The assistant shown above the tree, null when none runs.
        /// </summary>
        public AssistantViewModel AssistantViewModel
        {
            get { return _AssistantViewModel; }
            set
            {
                _AssistantViewModel = value;
                NotifyOfPropertyChange(() => AssistantViewModel);
            }
        }

        public TakeTocFromServiceViewModel TakeTocFromServiceViewModel
        {
            get { return _TakeTocFromServiceViewModel; }
            set
            {
                _TakeTocFromServiceViewModel = value;
                NotifyOfPropertyChange(() => TakeTocFromServiceViewModel);
            }
        }

        /// <summary>
        /// The node of the document element.
        /// </summary>
        public XmlTreeModelElement RootElement { get; private set; }

        /// <summary>
        /// The first root of the tree as last filtered (the document element without a filter).
        /// </summary>
        public XmlTreeModelElement LastRootElement => RootElemenFilteredByElementPath?.FirstOrDefault() ?? RootElement;

        /// <summary>
        /// The roots the tree shows: the document element, or the elements at the filter's element path.
        /// </summary>
        public List<XmlTreeModelElement> RootElemenFilteredByElementPath
        {
            get { return _RootElemenFilteredByElementPath; }
            private set
            {
                _RootElemenFilteredByElementPath = value;
                // the delete and drop services search from (and do not delete) the filter's root
                XmlTreeViewService.XmlTreeViewSelectionService.ElementFilterRootElement = LastRootElement;
                NotifyOfPropertyChange(() => RootElemenFilteredByElementPath);
                NotifyOfPropertyChange(() => BralemexProjectTreeView);
            }
        }

        /// <summary>
        /// The items of the tree view of the same name.
        /// </summary>
        public List<XmlTreeModelElement> BralemexProjectTreeView => RootElemenFilteredByElementPath;

        /// <summary>
        /// The element path the tree is filtered by; null shows the whole document.
        /// </summary>
        public string StartElementFilter { get; private set; }

        #endregion Properties

        #region Filter

        public void StartElementFilterSelectionChanged(string filter)
        {
            StartElementFilter = filter;
            if (string.IsNullOrEmpty(filter))
            {
                RootElemenFilteredByElementPath = new List<XmlTreeModelElement> { RootElement };
                return;
            }
            var filteredElement = ProjectConfig.XmlModel.XMLDocument.DocumentElement.SearchElementByElementPath(filter, null, true);
            var filtered = RootElement.SearchXmlTreeModelElementByXmlElement(filteredElement, false);
            if (filtered != null)
            {
                filtered.IsExpanded = true;
            }
            RootElemenFilteredByElementPath = filtered == null ? new List<XmlTreeModelElement>() : new List<XmlTreeModelElement> { filtered };
        }

        #endregion Filter

        #region Save

        public void ProjectSave()
        {
            if (XmlTreeViewProjectService.SaveUmdbAndProjectConfiguration(NotificationService, ConfigurationProfile, ProjectConfig, true))
            {
                HasChanges = false;
                DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Ixvetia.Standalone.Events.Event(EventType.ProjectSaveSuccessfull, ProjectConfig));
            }
        }

        /// <summary>
        /// Saves the configuration to path; with a project name the configuration is renamed to it first.
        /// </summary>
        public void ProjectSaveAs(string path, string projectName = null)
        {
            if (projectName != null)
            {
                new BralemexSchemaProjectService().SetProjectNameCreateTocConfigWhenNotExisting(ProjectConfig.BralemexSchema, ProjectConfig.XmlModel.XMLDocument, ProjectConfig.XmlModel, projectName, ConfigurationProfile.ProjectLanguage);
            }
            if (XmlTreeViewProjectService.SaveUmdbAndProjectConfiguration(NotificationService, ConfigurationProfile, ProjectConfig, true, path))
            {
                HasChanges = false;
                DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Ixvetia.Standalone.Events.Event(EventType.ProjectSaveSuccessfull, ProjectConfig));
            }
        }

        public bool TryLockFile()
        {
            return FileLockHelper.TryLockFile(MessageDialogService, ProjectConfig);
        }

        #endregion Save

        #region Drag and drop

        public bool CanDropElements(object targetElement, DropPosition pos, IDataObject dragData) => XmlTreeViewSelectionElementService.CanDropElements(targetElement, pos, dragData);

        public Task DropElements(object targetElement, DropPosition pos, IDataObject dragData, bool copy) => XmlTreeViewSelectionElementService.DropElements(targetElement, pos, dragData, copy);

        public object GetDragData() => this;

        /// <summary>
        /// The tree view's selection goes to the selection service.
        /// </summary>
        public void BralemexProjectTreeViewSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            XmlTreeViewSelectionElementService.BoundSelectedItem = e?.NewValue as XmlTreeModelElement;
        }

        #endregion Drag and drop

        #region Events

        public Task HandleAsync(Ixvetia.Standalone.Events.Event message, CancellationToken cancellationToken)
        {
            if (message.ProjectConfiguration == null || message.ProjectConfiguration == ProjectConfig)
            {
                XmlTreeViewSelectionElementService.HandleProjectConfigChecked(message);
            }
            // attributes rewritten outside the tree (URL/path replacement, map-service connection replacement, the
            // translations of the translate-languages wizard)
            if (message.ProjectConfiguration == ProjectConfig &&
                (message.EventType == EventType.ProjectConfigurationRefresh || message.EventType == EventType.ModelChanged || message.EventType == EventType.ElementChanged))
            {
                HasChanges = true;
                RootElement.ReloadChildrenRecursive();
                RootElement.ReloadNameAndIsConnected();
                Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, ProjectConfig);
            }
            // an attribute or name written in the attribute list, elements moved, dropped, pasted, reset, added to all
            // or their fields imported in the tree, layer ids renamed after a connected feature service: the
            // configuration has changes to save; an edit of the common ground goes back to the opened projects
            if (message.ProjectConfiguration == ProjectConfig &&
                (message.EventType == EventType.ProjectConfigurationElementAttributesChanged || message.EventType == EventType.DocumentChanged ||
                 message.EventType == EventType.DataModelHasChanged || message.EventType == EventType.XmlModifiedOnTreeview ||
                 message.EventType == EventType.MainProjectTreeViewChanged || message.EventType == EventType.CHANGED_LAYER_ID_BY_FEATURE_EXTENSION))
            {
                HasChanges = true;
                _ = (ProjectConfig as CommonGroundProjectConfiguration)?.SynchroniseToCommonGround();
            }
            // a connected map asks for the project to be saved (bookmarks or selection colours taken over, a layer
            // renamed, removed or added)
            if (message.ProjectConfiguration == ProjectConfig &&
                (message.EventType == EventType.UI_ASYNC_PROJECT_SAVE || message.EventType == EventType.SAVE_CONFIGURATION))
            {
                ProjectSave();
            }
            return Task.CompletedTask;
        }

        public Task HandleAsync(Event<Tuple<XmlTreeModelElement, IXmlElement>> message, CancellationToken cancellationToken)
        {
            if (message.Data?.Item1?.ProjectConfig == ProjectConfig)
            {
                XmlTreeViewSelectionElementService.HandleProjectConfigChecked(message);
            }
            return Task.CompletedTask;
        }

        public Task HandleAsync(Event<Tuple<XmlTreeModelElement, List<IXmlElement>>> message, CancellationToken cancellationToken)
        {
            if (message.Data?.Item1?.ProjectConfig == ProjectConfig)
            {
                XmlTreeViewSelectionElementService.HandleProjectConfigChecked(XmlTreeViewService, message);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// A check handler (add map to representation models, select the service in map views) starts the
        /// checking of the tree's elements.
        /// </summary>
        public Task HandleAsync(Event<BaseCheckElementHandler> message, CancellationToken cancellationToken)
        {
            if (message.ProjectConfiguration == ProjectConfig && message.Data != null)
            {
                CheckElementsService.ActivateChecking(EventAggregator, ConfigurationProfile, message.Data);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Elements changed outside the tree (EventHelper: wizards, context menu actions, the connectors' map
        /// information; a layer renamed in a connected map names the elements that show its layer id mapping): the
        /// configuration has changes to save, the nodes the tree has built for them are built again and renamed, and
        /// the document is validated once.
        /// </summary>
        public Task HandleAsync(Event<List<IXmlElement>> message, CancellationToken cancellationToken)
        {
            if (message.ProjectConfiguration == ProjectConfig &&
                (message.EventType == EventType.ElementChanged || message.EventType == EventType.GET_TOC_MAPPING_ELEMENT))
            {
                HasChanges = true;
                message.Data.Select(e => RootElement.SearchXmlTreeModelElementByXmlElement(e, false, false)).Where(n => n != null).Distinct().ToList()
                    .ForEach(n => _ = n.RefreshElementAndValidateDocumentAsync(false, false, false, true, false));
                Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, ProjectConfig);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// After a delete (DeleteService) the parent of the first deleted element is selected. The context menu's
        /// take TOC from service shows the TOC of the element's connected map beside the tree until it is closed.
        /// </summary>
        public Task HandleAsync(Event<XmlTreeModelElement> message, CancellationToken cancellationToken)
        {
            if (message.ProjectConfiguration == ProjectConfig && message.EventType == EventType.PROJECT_CONFIG_TREE_SELECT_NEXT_ITEM_ON_ELEMENT_REMOVED)
            {
                _ = XmlTreeViewSelectionElementService.SelectItemAsync(message.Data);
            }
            if (message.ProjectConfiguration == ProjectConfig && message.EventType == EventType.TakeTocFromService)
            {
                var takeToc = Container.Resolve<TakeTocFromServiceViewModel>();
                takeToc.Reset(ProjectConfig, message.Data.Element, false, message.Data.MapIdFromThisOrParent, false, () => TakeTocFromServiceViewModel = null);
                TakeTocFromServiceViewModel = takeToc;
            }
            return Task.CompletedTask;
        }

        private void CommonGroundHasBeenSynchronised(XmlCommonGroundService service, Ixvetia.XmlModel.XmlCommonGround.Model.SynchroniseXmlResult result)
        {
            _XmlTreeViewCommonGroundService.CommonGroundHasBeenSynchronised(ProjectConfig, service, result);
        }

        #endregion Events

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            if (close)
            {
                EventAggregator.Unsubscribe(this);
                EventAggregator.Unsubscribe(XmlTreeViewService);
                if (ProjectConfig is CommonGroundProjectConfiguration commonGround)
                {
                    commonGround.XmlCommonGroundService.CommonGroundHasBeenSynchronised -= CommonGroundHasBeenSynchronised;
                }
            }
        }
    }
}

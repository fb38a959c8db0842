/*
 * Drives one window's project editor. Load, save, save-as, publish and close requests go to
 * ProjectService keyed by _WindowId. Requests that arrive before the window's tree view is loaded
 * are parked in the _AfterLoaded flags and _OpenFilter, then replayed by ProjectLoaded, the load
 * callback. Connection state for the map clients and HTTP services is read on demand from the
 * connection manager state by property getters. ConnectedServicesUpdated re-notifies those getters
 * after WCF events, timer ticks and context-menu commands. Ribbon methods wrap RibbonAction
 * objects, mostly behind a loaded-project check, and Dispose detaches the WCF handlers that
 * ProjectLoaded attaches and stops both timers.
 */
using Caliburn.Micro;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ArcGISServerManager;
using Ixvetia.Standalone.Component.CreateSupportPackage;
using Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model;
using Ixvetia.Standalone.Component.MapServiceConnectionReplacement;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectPublished;
using Ixvetia.Standalone.Component.UrlPathReplacement;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shell.Services;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlCommonGround;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using DependencyAttribute = Unity.DependencyAttribute;
using Ixvetia.Standalone.Component.Project.SpecialConfiguration;

namespace Ixvetia.Standalone.Component.Project
{
    /// <summary>
    /// The conductor keeps one active screen at a time. StartElementFilterSelectionChanged and the
    /// ReloadToolbarRibbons event make the loaded XmlTreeViewModel that screen. The four IHandle
    /// interfaces receive aggregator messages only after the full constructor has subscribed the
    /// instance.
    /// </summary>
    public class ProjectViewModel : Conductor<Screen>.Collection.OneActive, IHandle<Event>, IHandle<Event<XmlTreeModelElement>>, IHandle<Event<Tuple<string, bool>>>, IHandle<Event<Tuple<IXmlElement, string>>>, IMessageHandler, IDisposable
    {
        /// <summary>
        /// Both keys are public constants so callers can pass them to RibbonEditMenuShow, where
        /// they serve as switch case labels for the ribbons and tools schema elements.
        /// </summary>
        public const string RIBBONBAR_EDIT_TAB_CORE_GROUP_RIBBONS = "RIBBONBAR_EDIT_TAB_CORE_GROUP_RIBBONS";
        public const string RIBBONBAR_EDIT_TAB_WO_GROUP_TOOLS = "RIBBONBAR_EDIT_TAB_WO_GROUP_TOOLS";

        /// <summary>
        /// _AfterLoadedSaveAs, _AfterLoadedSave and _AfterLoadedPublish are set by the save and
        /// publish methods when a request arrives before the tree view exists. ProjectLoaded checks
        /// all four flags after the load and performs the deferred action.
        /// </summary>
        private bool _AfterLoadedSaveAs = false;
        private bool _AfterLoadedSave = false;
        private bool _AfterLoadedClose = false;
        private bool _AfterLoadedPublish = false;

        /// <summary>
        /// Messages already shown through ShowMessage with repeat set to false. An exact string
        /// match suppresses the next such call. Entries are only ever added, so the list lives as
        /// long as the view model.
        /// </summary>
        private readonly List<string> _AlreadyLoggedMessages = new List<string>();
        private readonly log4net.ILog _Logger = new DefaultLoggerAdapter<ProjectViewModel>();
        /// <summary>
        /// Arguments of a save-as that arrived before loading finished, kept so ProjectLoaded can
        /// replay them through ProjectSaveAsAsync.
        /// </summary>
        private string _AfterLoadedSaveAsProjectName = "";
        private string _AfterLoadedSaveAsPath = "";
        /// <summary>
        /// Null or empty means an empty project container. LoadProject, Reset and the save-as
        /// methods write this field directly, which bypasses the change notification in the
        /// AbsolutePath setter.
        /// </summary>
        private string _AbsolutePath;
        /// <summary>
        /// Filter string remembered by StartElementFilterSelectionChanged while no tree view
        /// exists. ProjectLoaded replays it together with _OpenTitleKey.
        /// </summary>
        private string _OpenFilter;
        /// <summary>
        /// User management service given to the constructor, which may be null. In that case the
        /// status and action-log handlers are not attached, and UserManagementConnectedLog falls
        /// back to an empty string.
        /// </summary>
        private readonly UserManagementService _UserManagement;
        /// <summary>
        /// Key passed to every ProjectService call that reads this window's tree view, loaded
        /// state, special configurations or pending configuration changes.
        /// </summary>
        private readonly int _WindowId;
        /// <summary>
        /// Once-only guards for the layer comparison inside ArcMapConnected and ArcGisProConnected.
        /// Each is set on the first connected read that has service mappings and is not reset
        /// anywhere in this class. The changed-layer warning therefore appears at most once per
        /// client type for the lifetime of the view model.
        /// </summary>
        private bool ArcMapConnectionCheckDone;
        private bool ArcGisProConnectionCheckDone;
        /// <summary>
        /// Re-entrance guard for UpdateConnectionContextMenu: a second call made while a menu is
        /// being built returns at once.
        /// </summary>
        private bool _UpdateContectMenuRunning;

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public IFileDialogsService FileDialogsService { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public PortalsManagerService PortalsManagerService { get; set; }

        /// <summary>
        /// Read from the injected profile on each access. The ProjectOpened event re-notifies it.
        /// </summary>
        public bool IsInDebugMode => ConfigurationProfile.IsDebugMode;

        /// <summary>
        /// Bound to the tree view's enabled state. Handle(Event) turns it off while an edit-all
        /// common ground project closes and back on when one has opened.
        /// </summary>
        public bool IsTreeViewEnabled
        {
            get
            {
                return this._IsTreeViewEnabled;
            }
            set
            {
                _IsTreeViewEnabled = value;
                NotifyOfPropertyChange(() => IsTreeViewEnabled);
            }
        }

        /// <summary>
        /// Unsaved edits in the project tree take precedence. Only if there are none is
        /// ProjectService asked about application-config or proxy-config edits in this window.
        /// Without a tree view the first check is false and the answer comes from the second.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (LoadingTreeview?.HasChanges == true)
                {
                    return true;
                }
                else
                {
                    return ProjectService?.HasApplicationConfigOrEsriResourceProxyConfigChanges(_WindowId) == true;
                }
            }
        }

        /// <summary>
        /// True until a path is assigned. It stays false during a load, which is how the save-as
        /// methods tell a loading project (queue the request) from an empty window (ignore it).
        /// </summary>
        public bool IsEmptyProjectContainer
        {
            get
            {
                return string.IsNullOrEmpty(_AbsolutePath);
            }
        }

        /// <summary>
        /// False for an empty container. Otherwise the path from the special configuration manager
        /// must be non-empty and the file must exist right now, so the disk is checked on every
        /// read. LoadProject, Reset and ProjectLoaded raise its change notification.
        /// </summary>
        public bool IsMobilePlusConfigurationAvailable
        {
            get
            {
                if (IsEmptyProjectContainer)
                {
                    return false;
                }

                string mobileplusFile = ProjectService.SpecialConfigurationManager.GetMobilePlusPath(_WindowId);
                return !string.IsNullOrEmpty(mobileplusFile) && File.Exists(mobileplusFile);
            }
        }

        /// <summary>
        /// True when the configuration profile names a planning-information file. The ProjectOpened
        /// event refreshes the binding.
        /// </summary>
        public bool IsPlanningInformationConfigurationAvailable
        {
            get
            {
                return ConfigurationProfile.PlanningInformationConfigurationFile != null;
            }
        }

        /// <summary>
        /// True as soon as SelectedTreeView finds either a loaded special configuration or the
        /// project tree view.
        /// </summary>
        public bool IsConfigurationOpen
        {
            get
            {
                return SelectedTreeView != null;
            }
        }


        /// <summary>
        /// Public writes notify bindings. Code inside this class that writes _AbsolutePath directly
        /// raises the notification itself.
        /// </summary>
        public string AbsolutePath
        {
            get
            {
                return this._AbsolutePath;
            }
            set
            {
                _AbsolutePath = value;
                NotifyOfPropertyChange(() => AbsolutePath);
            }
        }

        /// <summary>
        /// File part of AbsolutePath; for example, C:\Projects\city.xml gives city.xml.
        /// Path.GetFileName returns null for a null path. The close and publish dialogs put this
        /// value into their question text.
        /// </summary>
        public string FileName
        {
            get
            {
                return Path.GetFileName(AbsolutePath);
            }
        }

        /// <summary>
        /// When the active screen is a special configuration, the title shows that configuration's
        /// file name without extension. Otherwise it shows the project's name, so city.xml appears
        /// as city.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (ActiveItemProjectConfiguration != null && SpecialConfigurationManager.IsSpecialConfiguration(ActiveItemProjectConfiguration.ProjectconfigurationType))
                {
                    return Path.GetFileNameWithoutExtension(ActiveItemProjectConfiguration.AbsolutePath);
                }

                return Path.GetFileNameWithoutExtension(FileName);
            }
        }

        /// <summary>
        /// Same split as DisplayName: a special configuration shows its own schema version, and
        /// anything else shows the version ProjectService reports.
        /// </summary>
        public string DisplayVersion
        {
            get
            {
                if (ActiveItemProjectConfiguration != null && SpecialConfigurationManager.IsSpecialConfiguration(ActiveItemProjectConfiguration.ProjectconfigurationType))
                {
                    return ActiveItemProjectConfiguration.XsdVersionNumber;
                }

                return this.XsdVersionNumber;
            }
        }

        /// <summary>
        /// Title key remembered together with _OpenFilter while no tree view exists. A later call
        /// with a null key does not overwrite it.
        /// </summary>
        string _OpenTitleKey = "";

        /// <summary>
        /// Not cached. Each read asks ProjectService for this window's tree view, so it is null
        /// before a load completes and after the project is closed. That is why most members test
        /// it first.
        /// </summary>
        public XmlTreeViewModel LoadingTreeview
        {
            get
            {
                return this.ProjectService.GetTreeViewModel(_WindowId);
            }
        }

        /// <summary>
        /// Project file name without extension, such as city for C:\Projects\city.xml, or null
        /// without a loaded configuration. It is handed to the connection manager as the project
        /// name.
        /// </summary>
        public string LoadinTreeViewProjectName
        {
            get
            {
                if (LoadingTreeview != null && LoadingTreeview.ProjectConfig != null)
                {
                    return Path.GetFileNameWithoutExtension(LoadingTreeview.ProjectConfig.AbsolutePath);

                }

                return null;
            }
        }

        /// <summary>
        /// Delegates to the special configuration manager with the current active screen. The value
        /// therefore changes whenever StartElementFilterSelectionChanged or ReloadToolbarRibbons
        /// switches screens.
        /// </summary>
        public bool IsApplicationConfigOrEsriResourceProxyConfigOpen
        {
            get
            {
                return this.ProjectService.SpecialConfigurationManager.IsApplicationConfigOrEsriResourceProxyConfigOpen(ActiveItem);
            }
        }

        /// <summary>
        /// Null when the active screen is not an XmlTreeViewModel or has no ProjectConfig.
        /// DisplayName and DisplayVersion use this to detect an open special configuration.
        /// </summary>
        public IProjectConfiguration ActiveItemProjectConfiguration
        {
            get
            {
                if (!(ActiveItem is XmlTreeViewModel) || (ActiveItem as XmlTreeViewModel).ProjectConfig == null)
                {
                    return null;
                }

                return (ActiveItem as XmlTreeViewModel).ProjectConfig;
            }
        }

        /// <summary>
        /// Reading this property also rebuilds MapLayerList from the tree view's XML. Every loaded
        /// check (save, publish, edit menu, binding refresh) therefore keeps the layer list current
        /// for the comparisons in ArcMapConnected and ArcGisProConnected.
        /// </summary>
        public bool IsProjectLoaded
        {
            get
            {
                MapLayerList = GetMapLayerList();
                return this.ProjectService.IsProjectLoaded(_WindowId);
            }
        }

        private List<string> _mapLayerList;

        /// <summary>
        /// Layer identifiers from the project's INTERNAL/LAYERID_LIST section, written by the
        /// IsProjectLoaded getter. The field is null until that getter has run once.
        /// </summary>
        public List<string> MapLayerList
        {
            get
            {
                return _mapLayerList;
            }
            set
            {
                _mapLayerList = value;
            }
        }

        /// <summary>
        /// Comes from ProjectService, not from the active screen. The ProjectOpened event refreshes
        /// it.
        /// </summary>
        [GlobalisationUpdateScreenProperty]
        public string XsdVersionNumber
        {
            get
            {
                return this.ProjectService.XsdVersionNumber;
            }
        }

        [GlobalisationUpdateScreenProperty]
        public System.Windows.FlowDirection InverseFlowDirection => GlobalisationSettings.Instance.InverseFlowDirection;

        [Dependency]
        public ShellManagerService ShellManagerService { get; set; }

        [Dependency]
        public ProjectPublishedViewModel ProjectPublishedVM { get; set; }

        [Dependency]
        public Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        [Dependency]
        public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }

        [Dependency]
        public ProjectService ProjectService { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IWcfConnectionManager WcfConnectionManager { get; set; }



        [Dependency]
        public CreateSupportPackageViewModel CreateSupportPackageViewModel { get; set; }

        [Dependency]
        public ArcGISServerManagerViewModel ArcGISServerManagerViewModel { get; set; }
        [Dependency]
        public UrlPathReplacementViewModel UrlPathReplacementViewModel { get; set; }



        [Dependency]
        public MapServiceConnectionReplacementViewModel MapServiceConnectionReplacementViewModel { get; set; }

        /// <summary>
        /// True if a project where all common ground elements are to be edited is loaded.
        /// </summary>
        public bool IsEditAllCommonGroundElementsProject
        {
            get
            {
                return LoadingTreeview?.ProjectConfig?.ProjectconfigurationType == ProjectconfigurationType.CommonGroundWOProject;
            }
        }

        /// <summary>
        /// Public backing field of IsTreeViewEnabled, starting as enabled. Writing it directly
        /// skips the change notification that the property raises.
        /// </summary>
        public bool _IsTreeViewEnabled = true;
        /// <summary>
        /// Footer context-menu items for user management, rebuilt by
        /// UpdateUserManagementContextItems.
        /// </summary>
        public ObservableCollection<ContextMenuElement> UserManagementContextItems { get; set; } = new ObservableCollection<ContextMenuElement>();

        public WcfServerHttpService WcfServerHttpService { get; private set; }

        /// <summary>
        /// Items of the footer connection menu, cleared and refilled by
        /// UpdateConnectionContextMenu.
        /// </summary>
        public ObservableCollection<ContextMenuElement> ConnectionContextItems { get; } = new ObservableCollection<ContextMenuElement>();

        /// <summary>
        /// Set by _WebOfficeService_StatusChangedEvent, which also raises the notification.
        /// </summary>
        public bool IsWebOfficeRunning { get; set; }

        /// <summary>
        /// Set from UserManagementConnectionServiceEventArgs in _UserManagement_StatusChanged.
        /// </summary>
        public bool IsUserManagementRunning { get; set; }

        /// <summary>
        /// Instance to WebOfficeService
        /// </summary>
        public IBribeRoService WebOfficeService { get; private set; }

        /// <summary>
        /// Aggregator of this window, assigned only by the full constructor. It stays null for an
        /// instance made with the parameterless constructor.
        /// </summary>
        private readonly IEventAggregator _EventAggregator;

        /// <summary>
        /// Get the EventAggregator to intialize event post methods.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get
            {
                return this._EventAggregator;
            }
        }

        /// <summary>
        /// Attaches no handlers and starts no timers, and leaves the window id at 0. The
        /// [Dependency] properties are set separately by injection.
        /// </summary>
        public ProjectViewModel() : base()
        {
        }

        /// <summary>
        /// The constructor ShellManagerService.LoadNewProject registers: one project view model per window,
        /// subscribed to the window's events, with the connection timers and status handlers attached and
        /// the window's HTTP connector registered and started.
        /// </summary>
        public ProjectViewModel(IEventAggregator eventAggregator, WcfServerHttpService wcfServerHttpService, UserManagementService userManagement, IBribeRoService webOfficeService, int windowId) : this()
        {
            this._EventAggregator = eventAggregator;
            this.WcfServerHttpService = wcfServerHttpService;
            this._UserManagement = userManagement;
            this.WebOfficeService = webOfficeService;
            this._WindowId = windowId;

            // Registers this instance for the Event, Event<XmlTreeModelElement>,
            // Event<Tuple<string, bool>> and Event<Tuple<IXmlElement, string>> messages its Handle
            // methods accept.
            this._EventAggregator.Subscribe(this);

            // User management is optional here. The web office service below is dereferenced
            // without a check, so it must be supplied.
            if (this._UserManagement?.ConnectionService != null)
            {
                this._UserManagement.ConnectionService.StatusChanged += _UserManagement_StatusChanged;
                this._UserManagement.ConnectionService.ActionLogAdded += ConnectionService_ActionLogAdded;
            }
            this.WebOfficeService.StatusChangedEvent += _WebOfficeService_StatusChangedEvent;

            // The timers are null when no WPF Application exists (see their field initializers).
            // The ping timer starts whatever the configured timeout is; its tick returns early
            // when the timeout is zero or negative.
            if (this._WcfPingConnectorsTimer != null)
            {
                this._WcfPingConnectorsTimer.Interval = Ixvetia.Shared.Configuration.WcfClientDiscoveryTimeout;
                this._WcfPingConnectorsTimer.Tick += _WcfPingConnectorsTimer_Tick;
                this._WcfPingConnectorsTimer.Start();
            }
            // The refresh timer starts only for a positive interval. Dispose checks the same
            // condition before stopping it.
            if (this._RefreshWcfConnectionsTimer != null && Ixvetia.Shared.Configuration.RefreshEnforceLoadWcfConnectedServiceIDs.TotalMilliseconds > 0)
            {
                this._RefreshWcfConnectionsTimer.Interval = Ixvetia.Shared.Configuration.RefreshEnforceLoadWcfConnectedServiceIDs;
                this._RefreshWcfConnectionsTimer.Tick += _RefreshWcfConnectionsTimer_Tick;
                this._RefreshWcfConnectionsTimer.Start();
            }

            // the window's own HTTP connector answers with this view model's messages
            this.WcfServerHttpService.RegisterModel(this);
            try
            {
                this.WcfServerHttpService.Start();
            }
            catch (Exception e)
            {
                // a host that cannot open (no free address; under Mono the WCF metadata export is missing) leaves the
                // window without its HTTP connector: logged, the window goes on (the notification service is not
                // injected yet)
                this._Logger.Error($"The HTTP connector of window {windowId} cannot start: {e.Message}", e);
            }
        }

        /// <summary>
        /// The action log feeds the footer tooltip text, so each new entry re-notifies
        /// UserManagementConnectedLog.
        /// </summary>
        private void ConnectionService_ActionLogAdded(object sender, EventArgs e)
        {
            NotifyOfPropertyChange(() => UserManagementConnectedLog);
        }

        #region SaveAs Process

        /// <summary>
        /// Saves every special configuration of this window that has changes. ToList snapshots the
        /// changed configurations first. Each save runs on the thread pool and is awaited before
        /// the next one starts. After each save, ProjectOpened is published and the path and title
        /// notifications are raised.
        /// </summary>
        public async Task ProjectSaveConfigurations()
        {
            // Save all special configurations
            foreach (XmlTreeViewModel sc in this.ProjectService.SpecialConfigurationManager.GetLoadedSpecialConfigurations(_WindowId).Where(c => c.HasChanges).ToList())
            {
                await Task.Run(() =>
                {
                    sc.ProjectSave();
                    DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.ProjectOpened));
                    NotifyOfPropertyChange(() => AbsolutePath);
                    NotifyOfPropertyChange(() => DisplayName);
                });
            }
        }

        public async Task ProjectSaveAsAsync(string path, string projectName = null)
        {
            // The tree view is read once into a local, so the background save uses the instance
            // that was current when the call started.
            XmlTreeViewModel treeView = LoadingTreeview;
            // Three outcomes. A loaded project is saved on the thread pool. A project still
            // loading (path set but no tree view yet) has the request queued for ProjectLoaded and
            // the window set busy. An empty container does nothing.
            if (IsProjectLoaded && treeView != null)
            {
                await Task.Run(() =>
                {
                    // The new path is stored before saving, so AbsolutePath, FileName and
                    // DisplayName already show it when the notifications below are raised.
                    this._AbsolutePath = path;
                    treeView.ProjectSaveAs(path, projectName);
                    DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.ProjectOpened));
                    NotifyOfPropertyChange(() => AbsolutePath);
                    NotifyOfPropertyChange(() => DisplayName);
                });
            }
            else if (!IsEmptyProjectContainer)
            {
                _AfterLoadedSaveAs = true;
                _AfterLoadedSaveAsPath = path;
                _AfterLoadedSaveAsProjectName = projectName;
                DispatcherHelper.SetWindowBusyState(true);
            }
        }

        /// <summary>
        /// Synchronous twin of ProjectSaveAsAsync with the same three outcomes; here the save runs
        /// on the calling thread.
        /// </summary>
        public void ProjectSaveAs(string path, string projectName = null)
        {
            XmlTreeViewModel tmpLoadingTreeview = LoadingTreeview;
            if (IsProjectLoaded && tmpLoadingTreeview != null)
            {
                this._AbsolutePath = path;
                tmpLoadingTreeview.ProjectSaveAs(path, projectName);
                DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.ProjectOpened));

                NotifyOfPropertyChange(() => AbsolutePath);
                NotifyOfPropertyChange(() => DisplayName);
            }
            else if (!IsEmptyProjectContainer)
            {
                _AfterLoadedSaveAs = true;
                _AfterLoadedSaveAsPath = path;
                _AfterLoadedSaveAsProjectName = projectName;
                DispatcherHelper.SetWindowBusyState(true);
            }
        }

        /// <summary>
        /// A plain save is a save-as onto the XML model's document path. The exception is an
        /// edit-all common ground project, whose opened projects are saved one by one. Unlike the
        /// save-as methods there is no empty-container check, so an empty window also sets the
        /// queued flag and the busy state.
        /// </summary>
        public async Task ProjectSaveAsync()
        {
            if (IsProjectLoaded && LoadingTreeview != null)
            {
                if (this.IsEditAllCommonGroundElementsProject == true)
                {
                    await this.ProjectSaveCommonGroundProjectAsync();
                }
                else
                {
                    await ProjectSaveAsAsync(LoadingTreeview.ProjectConfig.XmlModel.DocumentPath);
                }
            }
            else
            {
                _AfterLoadedSave = true;
                DispatcherHelper.SetWindowBusyState(true);
            }
            // Published on every path, including the queued one, where the configuration argument
            // may be null.
            DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.ApplicationConfigUpdated, LoadingTreeview?.ProjectConfig));
        }

        /// <summary>
        /// Synchronous counterpart of ProjectSaveAsync. CanClose calls it, so the project save has
        /// returned before the close decision is reported.
        /// </summary>
        public void ProjectSave()
        {
            if (IsProjectLoaded && LoadingTreeview != null)
            {
                if (this.IsEditAllCommonGroundElementsProject == true)
                {
                    ProjectSaveCommonGroundProject();
                }
                else
                {
                    ProjectSaveAs(LoadingTreeview.ProjectConfig.XmlModel.DocumentPath);
                }
            }
            else
            {
                _AfterLoadedSave = true;
                DispatcherHelper.SetWindowBusyState(true);
            }
            DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.ApplicationConfigUpdated, LoadingTreeview?.ProjectConfig));
        }

        /// <summary>
        /// Saves are awaited one after another. The first failure skips the remaining projects and
        /// shows an error notification, and the busy state is cleared in either case.
        /// </summary>
        private async Task ProjectSaveCommonGroundProjectAsync()
        {
            DispatcherHelper.SetWindowBusyState(true);
            try
            {
                foreach (var commonProjectProject in LoadingTreeview.EditAllCommonGroundProjectListViewModel.OpenedProjects)
                {
                    await commonProjectProject.SaveAsync();
                }
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "ProjectSaveCommonGroundProject(): " + ex.Message);
            }
            DispatcherHelper.SetWindowBusyState(false);
        }

        /// <summary>
        /// Same as the async version but with blocking Save calls.
        /// </summary>
        private void ProjectSaveCommonGroundProject()
        {
            DispatcherHelper.SetWindowBusyState(true);
            try
            {
                foreach (var commonProjectProject in LoadingTreeview.EditAllCommonGroundProjectListViewModel.OpenedProjects)
                {
                    commonProjectProject.Save();
                }
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "ProjectSaveCommonGroundProject(): " + ex.Message);
            }
            DispatcherHelper.SetWindowBusyState(false);
        }

        #endregion

        #region Open Process
        /// <summary>
        /// Asynchronous loading of a WEBOFFICE Project.
        /// </summary>
        public void LoadProject(string absolutePath, bool autoMapOnLoad, bool autoSaveAfterOpen , IProjectConfiguration projectConfigurationFromEditAllCommonElementsProject = null)
        {
            // The recent-projects entry and the stored path are written before the load starts.
            // IsEmptyProjectContainer is therefore false during loading, so save requests get
            // queued rather than ignored.
            ConfigurationProfile.AddProjectToRecentProjects(absolutePath, true);

            this._AbsolutePath = absolutePath;
            // ProjectLoaded is passed as the callback. The continuation runs whether the load task
            // succeeded or faulted, and it only refreshes three bindings.
            ProjectService.DoLoadProjectThreaded(_WindowId, absolutePath, ProjectLoaded, autoMapOnLoad, autoSaveAfterOpen, projectConfigurationFromEditAllCommonElementsProject).ContinueWith((t) =>
            {
                NotifyOfPropertyChange(() => IsEmptyProjectContainer);
                NotifyOfPropertyChange(() => IsMobilePlusConfigurationAvailable);
                NotifyOfPropertyChange(() => IsConfigurationOpen);
            });
        }

        /// <summary>
        /// Reloads a project in this window. The fallback path is read before ProjectClose runs, so
        /// an empty argument reloads the file that was open.
        /// </summary>
        public void Reset(string absolutePath)
        {
            if (string.IsNullOrEmpty(absolutePath))
            {
                absolutePath = this.AbsolutePath;
            }

            // Forced close without the close event: ProjectService closes the project directly,
            // bypassing CanClose and its save questions.
            this.ProjectClose(true, false);


            ConfigurationProfile.AddProjectToRecentProjects(absolutePath, true);

            this._AbsolutePath = absolutePath;
            // This load passes no auto-map or auto-save arguments. When it finishes, the busy
            // state is cleared and, on the UI thread, the edit tab is switched to the unfiltered
            // view of all elements.
            ProjectService.DoLoadProjectThreaded(_WindowId, absolutePath, ProjectLoaded).ContinueWith((t) =>
            {
                DispatcherHelper.SetWindowBusyState(false);
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    //set default editation tab
                    AssistantFunctionService.RibbonEditMenuShow(EventAggregator, LoadingTreeview?.ProjectConfig, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL");
                });

                NotifyOfPropertyChange(() => IsEmptyProjectContainer);
                NotifyOfPropertyChange(() => IsMobilePlusConfigurationAvailable);
                NotifyOfPropertyChange(() => IsConfigurationOpen);
            });
        }

        #endregion

        #region Close Process       

        /// <summary>
        /// Asks what to do with unsaved edits and reports the decision through callback. With
        /// closeOnlySpecial true the project itself is skipped and only special configurations are
        /// asked about. A Cancel answer ends the method at once with callback(false); otherwise
        /// callback(true) follows the loop.
        /// </summary>
        public void CanClose(Action<bool> callback, bool closeOnlySpecial = false)
        {
            bool close = true;

            if (!closeOnlySpecial)
            {
                if (LoadingTreeview != null && HasChanges)
                {
                    // YesNoCancel maps to true, false and null. Yes saves synchronously, No rolls
                    // back user-management changes, and null (Cancel) makes close false.
                    bool? result = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNoCancel, String.Format(GlobalisationHelper.LocaliseString("OPEN_PROJECT_CLOSE_QUESTION_MESSAGE"), FileName));
                    if (result == true)
                    {
                        ProjectSave();
                    }
                    if (result == false)
                    {
                        new UserManagementProjectAdapter().Rollback(_UserManagement);
                    }

                    close = close && result.HasValue;

                    // Yes or No releases the file: the read-only flag is cleared and the
                    // configuration is closed in the database. On Cancel the file is left as it
                    // is.
                    if (result.HasValue)
                    {
                        FileHelper.TrySetFileNotReadOnly(LoadingTreeview.FilePath);
                        ProjectConfigurationDatabase.CloseProjectConfiguration(LoadingTreeview.FilePath);
                    }
                }
                else if (LoadingTreeview != null && !HasChanges)
                {
                    // Without changes no dialog is shown: the file's read-only flag is cleared and
                    // user management is rolled back.
                    FileHelper.TrySetFileNotReadOnly(LoadingTreeview.FilePath);
                    new UserManagementProjectAdapter().Rollback(_UserManagement);
                }


                if (close == false)
                {
                    callback(false);
                    return;
                }
            }

            // Check Special Configuration
            foreach (XmlTreeViewModel configurations in this.ProjectService.SpecialConfigurationManager.GetLoadedSpecialConfigurations(_WindowId).ToList())
            {
                // Starting at false rather than null means a configuration without changes, or
                // without ProjectConfig, counts as answered. It is closed at the end of the
                // iteration and cannot cancel the close.
                bool? resultLoop = false;
                if (configurations.ProjectConfig != null && configurations.HasChanges)
                {
                    string questionText;
                    // Picks the question text by configuration type. Any other type throws
                    // NotImplementedException out of CanClose before the callback is called.
                    if (configurations.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.EsriProxyConfiguration)
                    {
                        questionText = GlobalisationHelper.LocaliseString("PROJECT_SAVE_BEFORE_CHANGE_FROM_ESRIPROXYCONFIG");
                    }
                    else if (configurations.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.MobilePlusConfiguration)
                    {
                        questionText = GlobalisationHelper.LocaliseString("PROJECT_SAVE_BEFORE_CHANGE_FROM_MOBILEPLUS");
                    }
                    else if (configurations.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration)
                    {
                        questionText = GlobalisationHelper.LocaliseString("PROJECT_SAVE_BEFORE_CHANGE_FROM_APPCONFIG");
                    }
                    else if (configurations.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.PlanningInformationConfiguration)
                    {
                        questionText = GlobalisationHelper.LocaliseString("PROJECT_SAVE_BEFORE_CHANGE_FROM_PLANNINGINFORMATION");
                    }
                    else
                    {
                        throw new NotImplementedException("Close text not implemented for " + configurations.ProjectConfig.ProjectconfigurationType.ToString());
                    }

                    // The localised question is filled with the project's FileName.
                    resultLoop = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNoCancel, string.Format(questionText, FileName));

                    if (resultLoop == true)
                    {
                        // Yes and No hand the closing work to the thread pool without awaiting it,
                        // so the callback can run before these saves and closes finish. Yes saves
                        // first; both answers then close the matching tree view, the database
                        // entry and the manager entry.
                        Task.Run(() =>
                        {
                            configurations.ProjectSave();
                            (this.ProjectService.SpecialConfigurationManager.GetLoadedSpecialConfigurations(_WindowId).FirstOrDefault(s => string.Equals(s.FilePath, configurations.FilePath)))?.TryCloseAsync(true);
                            ProjectConfigurationDatabase.CloseProjectConfiguration(configurations.FilePath);
                            this.ProjectService.SpecialConfigurationManager.CloseSpecialConfiguration(configurations.FilePath);
                        });
                    }
                    else if (resultLoop == false)
                    {
                        Task.Run(() =>
                        {
                            (this.ProjectService.SpecialConfigurationManager.GetLoadedSpecialConfigurations(_WindowId).FirstOrDefault(s => string.Equals(s.FilePath, configurations.FilePath)))?.TryCloseAsync(true);
                            ProjectConfigurationDatabase.CloseProjectConfiguration(configurations.FilePath);
                            this.ProjectService.SpecialConfigurationManager.CloseSpecialConfiguration(configurations.FilePath);
                        });
                    }

                    // Once the dialog has been answered, a locked configuration file gets its
                    // read-only flag cleared.
                    if (resultLoop.HasValue)
                    {
                        if (configurations.ProjectConfig?.IsFileLocked ?? false)
                        {
                            FileHelper.TrySetFileNotReadOnly(configurations.FilePath);
                        }
                    }
                }
                else if (configurations.ProjectConfig != null && !configurations.HasChanges)
                {
                    // Nothing to change, but set File to not readonly
                    if (configurations.ProjectConfig?.IsFileLocked ?? false)
                    {
                        FileHelper.TrySetFileNotReadOnly(configurations.FilePath);
                    }
                }

                // This runs before the cancel check below, and only for a configuration whose
                // dialog was answered.
                if (resultLoop.HasValue)
                {
                    this.ProjectService.SpecialConfigurationManager.CloseSpecialConfiguration(configurations.FilePath);
                }
                // close only becomes false through a Cancel (null) answer. Configurations handled
                // earlier in the loop stay closed when a later one is cancelled.
                close = close && resultLoop.HasValue;

                if (close == false)
                {
                    callback(false);
                    return;
                }
            }

            // Close or not
            callback(close);
        }

        /// <summary>
        /// Caliburn's close guard. CanClose reports through its callback, and the
        /// TaskCompletionSource turns that into the Task Caliburn awaits. Passing false for
        /// closeOnlySpecial means the project itself is asked about too.
        /// </summary>
        public override Task<bool> CanCloseAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            var closing = new TaskCompletionSource<bool>();
            CanClose(c => closing.TrySetResult(c), false);
            return closing.Task;
        }

        /// <summary>
        /// Only a real close tears the window down: ProjectService closes the project with the
        /// close event, then Dispose detaches handlers and stops timers. A deactivation without
        /// close keeps everything running.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);

            if (close)
            {
                this.ProjectService.CloseProject(_WindowId, true);
                this.Dispose();
            }
        }

        /// <summary>
        /// Closes directly through ProjectService when forced or when nothing is loaded. Otherwise
        /// TryCloseAsync goes through the conductor's close guard (CanCloseAsync), and its task is
        /// not awaited.
        /// </summary>
        public void ProjectClose(bool forceClose = false, bool sendCloseEvent = true)
        {
            if (this.IsProjectLoaded == false || LoadingTreeview == null || forceClose == true)
            {
                this.ProjectService.CloseProject(_WindowId, sendCloseEvent);
            }
            else
            {
                TryCloseAsync();
            }
        }

        #endregion

        #region ProjectLoaded

        /// <summary>
        /// Raised at the end of ProjectLoaded's loaded path, on whatever thread runs the load
        /// callback.
        /// </summary>
        public event Action OnProjectLoaded;

        /// <summary>
        /// This is the load callback for DoLoadProjectThreaded. Actions requested while loading are
        /// replayed in this order: filter, save, publish, save-as, close, then auto-save. The
        /// save, publish and save-as flags are reset when replayed.
        /// </summary>
        public void ProjectLoaded(bool autoMap, bool autoSaveWhenLoaded)
        {
            // These notifications run before the loaded check, so bindings reflect the new state
            // even when loading failed.
            NotifyOfPropertyChange(() => IsProjectLoaded);
            NotifyOfPropertyChange(() => IsEmptyProjectContainer);
            NotifyOfPropertyChange(() => IsMobilePlusConfigurationAvailable);
            NotifyOfPropertyChange(() => IsConfigurationOpen);

            if (IsProjectLoaded)
            {
                // Registers this window's aggregator with the shell manager for the loaded
                // configuration. All open windows are then told that a project view model finished
                // loading.
                this.ShellManagerService.AddEventAggregator(LoadingTreeview?.ProjectConfig, this._EventAggregator);
                // every window's opened-project lists mark the project as opened
                this.ShellManagerService.OpenedWindows.ToList().ForEach(w => w.ProjectLoadedByProjectViewModel());

                // IsProjectLoaded is read again here, and each read rebuilds MapLayerList once
                // more.
                if (this.IsProjectLoaded)
                {
                    this.DisplayName = LoadingTreeview.DisplayName;

                    if (LoadingTreeview?.ProjectConfig is CommonGroundProjectConfiguration == false)
                    {
                        // hide loading window. in case of common ground it already should be hidden...
                        DispatcherHelper.SetWindowBusyState(false);
                    }


                    // A filter or title requested during loading is applied first, so the deferred
                    // save, publish and save-as steps below start with the requested tree
                    // selection.
                    if (!String.IsNullOrEmpty(_OpenFilter) || !string.IsNullOrEmpty(this._OpenTitleKey))
                    {
                        StartElementFilterSelectionChanged(_OpenFilter, _OpenTitleKey);
                    }
                    // The deferred actions are started but not awaited. A save, publish or save-as
                    // can therefore still be running while the next step starts.
                    if (_AfterLoadedSave)
                    {
                        _AfterLoadedSave = false;
                        ProjectSaveAsync();
                    }

                    if (_AfterLoadedPublish)
                    {
                        _AfterLoadedPublish = false;
                        this.RibbonWOMenuShowPublish();
                    }

                    if (_AfterLoadedSaveAs)
                    {
                        _AfterLoadedSaveAs = false;
                        ProjectSaveAsAsync(_AfterLoadedSaveAsPath, _AfterLoadedSaveAsProjectName);
                    }
                    if (_AfterLoadedClose)
                    {
                        ProjectClose(false, true);
                    }

                    // First connection load after opening: isFirstTimeLoaded is true and the
                    // caller's autoMap flag is passed along.
                    LoadWcfConnectedServiceIDs(true, autoMap);
                    // An auto-save requested by the loader runs after the replayed actions, again
                    // without being awaited.
                    if (autoSaveWhenLoaded)
                    {
                        ProjectSaveAsync();
                    }
                }

                if (OnProjectLoaded != null)
                {
                    OnProjectLoaded();
                }

            }
            else
            {
                DispatcherHelper.SetWindowBusyState(false);
            }

            // Removing before adding leaves exactly one subscription per handler when
            // ProjectLoaded runs again after Reset or a failed load. This block also runs when
            // loading failed, and Dispose removes the same three handlers.
            WcfConnectionManager.WcfClientStatusChanged -= this.WcfConnectionManager_WcfClientStatusChanged;
            WcfConnectionManager.WcfDuplexServiceEvent -= this.WcfConnectionManager_WcfEventService;
            WcfConnectionManager.WcfDebugInformationChanged -= WcfConnectionManager_WcfDebugInformationChanged;
            WcfConnectionManager.WcfClientStatusChanged += this.WcfConnectionManager_WcfClientStatusChanged;
            WcfConnectionManager.WcfDuplexServiceEvent += this.WcfConnectionManager_WcfEventService;
            WcfConnectionManager.WcfDebugInformationChanged += WcfConnectionManager_WcfDebugInformationChanged;

            NotifyOfPropertyChange(() => IsEditAllCommonGroundElementsProject);
        }

        /// <summary>
        /// Stores the text from the WCF connection manager and re-notifies it for the debug
        /// binding.
        /// </summary>
        private void WcfConnectionManager_WcfDebugInformationChanged(string debugConnectionInformation)
        {
            this.DebugConnectionInformation = debugConnectionInformation;
            NotifyOfPropertyChange(() => DebugConnectionInformation);
        }

        #endregion ProjectLoaded

       
        #region Load ESRI services

        /// <summary>
        /// Holds e.IsRunning from the last non-faulted ArcMap status event, and false after a
        /// faulted one. It decides between ArcMapConnecting and the connected or not-connected
        /// state.
        /// </summary>
        public bool ConnectingArcMap { get; set; } = false;

        public bool ConnectingArcGisPro { get; set; } = false;

        /// <summary>
        /// Text listing the ArcMap services connected for this project, or null without a tree
        /// view. A null or empty value counts as not connected.
        /// </summary>
        public string ConnectedServicesArcMap
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcMap(LoadingTreeview.ProjectConfig);
                }
                return null;
            }
        }


        public List<EsriConnectorProjectConnectionServiceMapping> ConnectedEsriServicesArcMap
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcMapItem(LoadingTreeview.ProjectConfig);
                }
                return null;
            }
        }


        /// <summary>
        /// First direct child whose element name matches exactly (case-sensitive string equality),
        /// or null. Grandchildren are not searched.
        /// </summary>
        private XmlTreeModelElement GetChildElement(XmlTreeModelElement parentElement, string elementName)
        {
            foreach (XmlTreeModelElement childElement in parentElement.Children)
            {
                if (childElement.Element.Name == elementName)
                {
                    return childElement;
                }
            }
            return null;
        }

        private IXmlElement GetChildElement(IXmlElement parentElement, string elementName)
        {
            foreach (IXmlElement childElement in parentElement.Children)
            {
                if (childElement.Name == elementName)
                {
                    return childElement;
                }
            }
            return null;
        }


        /// <summary>
        /// All direct children with the given name, in child order, or an empty list when none
        /// match.
        /// </summary>
        private List<XmlTreeModelElement> GetChildElementList(XmlTreeModelElement parentElement, string elementName)
        {
            return parentElement.Children.Where(en => en.Element.Name == elementName).ToList<XmlTreeModelElement>();
        }

        private List<IXmlElement> GetChildElementList(IXmlElement parentElement, string elementName)
        {
            return parentElement.Children.Where(en => en.Name == elementName).ToList<IXmlElement>();
        }

        /// <summary>
        /// Walks root, INTERNAL, LAYERID_LIST and then every LAYERID_MAPPING child. A missing tree
        /// view or any missing level returns the empty list.
        /// </summary>
        private  List<string> GetMapLayerList()
        {
            List<string> mapLayerList = new List<string> { };

            if (LoadingTreeview == null)
            {
                return mapLayerList;
            }

            XmlTreeModelElement rootNode = LoadingTreeview.RootElement;
            IXmlElement internalElement = GetChildElement(rootNode.Element, "INTERNAL");
            if (internalElement == null)
            {
                return mapLayerList;
            }

            IXmlElement layerIdListElement = GetChildElement(internalElement, "LAYERID_LIST");
            if (layerIdListElement == null)
            {
                return mapLayerList;
            }

            List<IXmlElement> layerIdList = GetChildElementList(layerIdListElement, "LAYERID_MAPPING");

            if (layerIdList != null && layerIdList.Count > 0)
            {
                foreach (IXmlElement layerIdXml in layerIdList)
                {
                    // Only mappings whose is_table attribute reads false, in any letter case,
                    // count as layers; tables and other values are skipped.
                    if (layerIdXml.GetAttribute("is_table", false).ToLower() == "false")
                    {
                        string layerIdentifier = layerIdXml.GetAttribute("layer_identifier", false);
                        // The service prefix is cut at the last double slash. For example,
                        // svc//roads becomes roads, a//b//c becomes c, and an identifier without
                        // // is kept as is.
                        if (layerIdentifier.Contains("//"))
                        {
                            layerIdentifier = layerIdentifier.Substring(layerIdentifier.LastIndexOf("//") + 2);
                        }
                        mapLayerList.Add(layerIdentifier);
                    }
                }
            }
            return mapLayerList;
        }


        /// <summary>
        /// True when connected
        /// </summary>
        public bool ArcMapConnected
        {
            get
            {

                // Connected means not connecting and a non-empty service text.
                bool result = !ConnectingArcMap && !string.IsNullOrEmpty(ConnectedServicesArcMap);

                // The layer check runs once, on the first connected read that has mappings. It
                // collects the display names of every layer in every mapped map and compares them
                // with MapLayerList from the project XML.
                if (result == true && ArcMapConnectionCheckDone == false && ConnectedEsriServicesArcMap != null)
                {
                    ArcMapConnectionCheckDone = true;


                    // get layer nodes
                    List<string> connectedChangedLayerList = new List<string>();
                    foreach (EsriConnectorProjectConnectionServiceMapping esriMapping in ConnectedEsriServicesArcMap)
                    {
                        if (esriMapping.Map != null)
                        {
                            foreach (BaseLayer level in esriMapping.Map.Layers)
                            {
                                connectedChangedLayerList.Add(level.DisplayName);
                            }
                        }
                    }

                    // layerIdList toc data load:
                    bool changedLayer = false;
                    // Stops at the first connected layer missing from the project list. For
                    // example, MapLayerList [roads, rivers] and map layers [roads, parcels] finds
                    // parcels missing and sets changedLayer. Maps holding only project layers
                    // raise no warning. Matching is exact and case-sensitive.
                    foreach (string changedLayerName in connectedChangedLayerList)
                    {
                        bool found = false;
                        foreach (string layer in MapLayerList)
                        {
                            if (layer == changedLayerName)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            changedLayer = true;
                            break;
                        }
                    }


                    if (changedLayer == true)
                    {
                        // The first two characters of the profile language choose the translation,
                        // so de-CH gives de.
                        string language = ConfigurationProfile.Language.Substring(0, 2);
                        string message = GlobalisationHelper.LocaliseString("WARNING_CHANGED_ARCMAP_LAYERS", language);
                        // The warning comes from a property getter, so it appears on the first
                        // binding read after the connection is reported.
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, message);
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Not connecting and no service text. Read at the same moment, it excludes both
        /// ArcMapConnected and ArcMapConnecting.
        /// </summary>
        public bool ArcMapNotConnected
        {
            get
            {
                return !ConnectingArcMap && string.IsNullOrEmpty(ConnectedServicesArcMap);
            }
        }

        public bool ArcMapConnecting
        {
            get
            {
                return ConnectingArcMap;
            }
        }


        public string ConnectedServicesArcGisPro
        {
            get
            {
                // Reading this resets MouseOverArcMap to false. After any binding read, the next
                // menu build therefore takes the ArcgisPro branch unless ArcMapMouseDown runs
                // afterwards.
                this.MouseOverArcMap = false;

                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcGisPro(LoadingTreeview.ProjectConfig);
                }
                return null;
            }
        }

        /// <summary>
        /// Connection mappings for the ArcgisPro client, or null without a tree view.
        /// </summary>
        public List<EsriConnectorProjectConnectionServiceMapping> ConnectedEsriServicesArcGisPro
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcGisProItem(LoadingTreeview.ProjectConfig);
                }
                return null;
            }
        }

        public bool ArcGisProConnected
        {
            get
            {
                // Same logic as ArcMapConnected for the ArcgisPro client, with its own once-only
                // guard and its own warning text key.
                bool result = !ConnectingArcGisPro && !string.IsNullOrEmpty(ConnectedServicesArcGisPro);

                if (result == true && ArcGisProConnectionCheckDone == false && ConnectedEsriServicesArcGisPro != null)
                {
                    ArcGisProConnectionCheckDone = true;


                    // get layer nodes
                    List<string> connectedChangedLayerList = new List<string>();
                    foreach (EsriConnectorProjectConnectionServiceMapping esriMapping in ConnectedEsriServicesArcGisPro)
                    {
                        if (esriMapping.Map != null)
                        {
                            foreach (BaseLayer level in esriMapping.Map.Layers)
                            {
                                connectedChangedLayerList.Add(level.DisplayName);
                            }
                        }
                    }

                    // layerIdList toc data load:
                    bool changedLayer = false;
                    foreach (string changedLayerName in connectedChangedLayerList)
                    {
                        bool found = false;
                        foreach (string layer in MapLayerList)
                        {
                            if (layer == changedLayerName)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            changedLayer = true;
                            break;
                        }
                    }

                    
                    if (changedLayer == true)
                    {
                        string language = ConfigurationProfile.Language.Substring(0, 2);
                        string message = GlobalisationHelper.LocaliseString("WARNING_CHANGED_ARCGISPRO_LAYERS", language);
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, message);
                    }
                }
                return result;
            }
        }
        public bool ArcGisProNotConnected
        {
            get
            {
                // Not connecting and no service text for the ArcgisPro client.
                return !ConnectingArcGisPro && string.IsNullOrEmpty(ConnectedServicesArcGisPro);
            }
        }

        public bool ArcGisProConnecting
        {
            get
            {
                return ConnectingArcGisPro;
            }
        }

        public string ConnectedServicesHttp
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesHttp(LoadingTreeview.ProjectConfig);
                }
                return null;
            }
        }

        /// <summary>
        /// Counts HTTP services without an error number across the connection state. No project
        /// configuration is passed; only the presence of a tree view is required.
        /// </summary>
        public bool IsConnectedServicesHttp
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesHttpWithoutErrorNr() > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Tooltip getters return an empty string rather than null when no tree view is loaded.
        /// </summary>
        public string ConnectedServicesArcMapTooltip
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcMapTooltip(LoadingTreeview.ProjectConfig);
                }
                return "";
            }
        }

        public string ConnectedServicesArcGisProTooltip
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesArcGisProTooltip(LoadingTreeview.ProjectConfig);
                }
                return "";
            }
        }
        public string ConnectedServicesHttpTooltip
        {
            get
            {
                if (LoadingTreeview != null)
                {
                    return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesHttpTooltip(LoadingTreeview.ProjectConfig);
                }
                return "";
            }
        }

        /// <summary>
        /// Returns an empty list rather than null without a tree view, so the popup's item binding
        /// receives a list.
        /// </summary>
        public List<HttpServicesEntry> ConnectedServicesHttpPopup
        {
            get
            {

                if (LoadingTreeview == null)
                {
                    return new List<HttpServicesEntry>();
                }
                return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedServicesHttpForPopup(LoadingTreeview.ProjectConfig);

            }
        }

        private bool connectedServicesPopupIsOpen = false;
        /// <summary>
        /// Each popup getter is true only when its own flag is set and the other's is not, so at
        /// most one popup reports open. With both flags set, both read false.
        /// </summary>
        public bool ConnectedServicesPopupIsOpen
        {
            get
            {
                return connectedServicesPopupIsOpen && !notConnectedServicesPopupIsOpen;
            }
            set
            {
                connectedServicesPopupIsOpen = value;
                NotifyOfPropertyChange("ConnectedServicesPopupIsOpen");
            }
        }

        private bool notConnectedServicesPopupIsOpen = false;
        public bool NotConnectedServicesPopupIsOpen
        {
            get
            {
                return notConnectedServicesPopupIsOpen && !connectedServicesPopupIsOpen;
            }
            set
            {
                notConnectedServicesPopupIsOpen = value;
                NotifyOfPropertyChange("NotConnectedServicesPopupIsOpen");
            }
        }

        /// <summary>
        /// Close sets this false, so the next Show call only re-arms the flag instead of opening. A
        /// Show right after a Close leaves the popup shut, and the Show after that opens it.
        /// </summary>
        public bool manualClickConnected = true;
        public void CloseConnectedServicesConnectedPopup()
        {
            manualClickConnected = false;
            ConnectedServicesPopupIsOpen = false;
        }
        public void ShowConnectedServicesConnectedPopup()
        {
            if (manualClickConnected)
            {
                ConnectedServicesPopupIsOpen = true;
            }
            else
            {
                manualClickConnected = true;
            }
        }

        /// <summary>
        /// Same close-then-show handling for the not-connected popup.
        /// </summary>
        private bool manualClickNotConnected = true;
        public void CloseNotConnectedServicesConnectedPopup()
        {
            manualClickNotConnected = false;
            NotConnectedServicesPopupIsOpen = false;
        }
        public void ShowNotConnectedServicesConnectedPopup()
        {
            if (manualClickNotConnected)
            {
                NotConnectedServicesPopupIsOpen = true;
            }
            else
            {
                manualClickNotConnected = true;
            }
        }

        /// <summary>
        /// Read straight from the connection state, without a tree view check.
        /// </summary>
        public List<string> NotConnectionedEsriLayers
        {
            get
            {
                return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetNotConnectionedEsriLayerInformation();
            }
        }

        public string NotConnectionedEsriLayersToolTip
        {
            get
            {
                return ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetNotConnectionedEsriLayerInformationTooltip();
            }
        }

        /// <summary>
        /// With this we can see if it was the arc map area that launched the connection update
        /// </summary>
        public Boolean? MouseOverArcMap = null;
        /// <summary>
        /// The mouse-down handlers decide which client the next connection menu lists: true for
        /// ArcMap, false for ArcgisPro. The starting value null lists both.
        /// </summary>
        public void ArcMapMouseDown()
        {
            MouseOverArcMap = true;
        }
        public void ArcGisProMouseDown()
        {
            MouseOverArcMap = false;
        }

        /// <summary>
        /// Rebuilds the footer connection menu as two roots, connect and disconnect, each holding
        /// one entry per connection with sub-entries per service.
        /// </summary>
        public void UpdateConnectionContextMenu()
        {
            if (_UpdateContectMenuRunning == true)
            {
                return;
            }
            try
            {
                _UpdateContectMenuRunning = true;
                // Items are cleared before building, so a failure leaves the menu empty. The catch
                // only notifies and clears the busy state; the two roots are not added.
                this.ConnectionContextItems.Clear();
                DispatcherHelper.SetWindowBusyState(true);

                ContextMenuElement connectElement = new ContextMenuElement()
                {
                    Text = GlobalisationHelper.LocaliseString("FOOTER_CONNECTED_CONNECT")
                };

                ContextMenuElement disconnectElement = new ContextMenuElement()
                {
                    Text = GlobalisationHelper.LocaliseString("FOOTER_CONNECTED_DISCONNECT")
                };



                if (LoadingTreeview == null)
                {
                    UpdateConnectionContextMenuNoProject(connectElement, disconnectElement);
                }
                else
                {
                    UpdateConnectionContextMenuFromProject(connectElement, disconnectElement);
                }
                
                this.ConnectionContextItems.Add(connectElement);
                this.ConnectionContextItems.Add(disconnectElement);


                DispatcherHelper.SetWindowBusyState(false);
                
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "Error while trying to reconnect while showing connections: " + e.Message);
                DispatcherHelper.SetWindowBusyState(false);
            }
            // The guard is reset after the try and catch, so both outcomes allow the next build.
            this._UpdateContectMenuRunning = false;
        }

        /// <summary>
        /// Without a project, both roots are shown disabled and empty.
        /// </summary>
        private static void UpdateConnectionContextMenuNoProject(ContextMenuElement connectElement, ContextMenuElement disconnectElement)
        {
            connectElement.IsElementEnabled = false;
            disconnectElement.IsElementEnabled = false;
        }

        private void UpdateConnectionContextMenuFromProject(ContextMenuElement connectElement, ContextMenuElement disconnectElement)
        {


            // Connection IDs are reloaded first so the lists below reflect current connections.
            // The branches filter by MouseOverArcMap: true keeps ArcMap-side connectors, false
            // keeps ArcgisPro-side ones, and null keeps every non-HTTP connector.
            LoadWcfConnectedServiceIDs(false, false);

            if (this.MouseOverArcMap == true)
            {

                // One connect entry per not-connected map, because DistinctBy keeps the first
                // connection for each MapId. The sub-entries are the mappable IDs of not-connected
                // project services united with those of HTTP connections with mappable layers;
                // Union drops duplicates. For example, {5, 7} and {7, 9} give 5, 7, 9.
                this.ProjectService.EsriProjectConnectionManager.EsriConnectionsNotConnected.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP && c.WcfConnection.ConnectorType != ConnectorType.ArcgisPro).DistinctBy(s => s.MapId).ToList().ForEach(c =>
                {
                    ContextMenuElement connector = new ContextMenuElement()
                    {
                        Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetNotConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                    };

                    this.ProjectService.EsriProjectConnectionManager.NotConnectedProjectServices.Where(s => s.Value.IsLayerMapable).Select(s => s.Key).ToList().Union(this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(x => x.IsMapableLayers && x.WcfConnection.ConnectorType == ConnectorType.HTTP).Select(e => e.ProjectServiceID)).ToList().ForEach(serviceId =>
                    {
                        ContextMenuElement reconnector = new ContextMenuElement()
                        {
                            Text = string.Format("{0}", BralemexSchemaGisServicesService.GetServiceNameByServiceId(this.ConfigurationProfile, LoadingTreeview.ProjectConfig, serviceId, true))
                        };
                        // Choosing a service connects it to this connection's map, passing the
                        // application configuration and the project. The completion callback
                        // refreshes all connection bindings.
                        reconnector.Command = new DelegatedCommand(o => true, (o) =>
                        {
                            this.ProjectService.EsriProjectConnectionManager.ConnectServiceAndShowDialogIfNeeded(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, serviceId, c, () =>
                            {
                                this.ConnectedServicesUpdated();
                            });
                            return Task.FromResult(0);
                        });
                        connector.SubContextMenuElements.Add(reconnector);
                    });
                    connectElement.SubContextMenuElements.Add(connector);
                });



                // Disconnect entries are listed per connection, not per map, so two connections to
                // one map appear twice.
                this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP && c.WcfConnection.ConnectorType != ConnectorType.ArcgisPro).ToList().ForEach(c =>
                {
                    ContextMenuElement disconnector = new ContextMenuElement()
                    {
                        Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                    };
                    disconnector.Command = new DelegatedCommand(o => true, (o) =>
                    {
                        this.ProjectService.EsriProjectConnectionManager.DisconnectService(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, c, () =>
                        {
                            this.ConnectedServicesUpdated();
                        });
                        return Task.FromResult(0);
                    });
                    disconnectElement.SubContextMenuElements.Add(disconnector);
                });
                return;
            }

            if (this.MouseOverArcMap == false)
            {


                // ArcgisPro branch: identical to the ArcMap one, except that ArcMap connectors are
                // excluded instead of ArcgisPro ones.
                this.ProjectService.EsriProjectConnectionManager.EsriConnectionsNotConnected.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP && c.WcfConnection.ConnectorType != ConnectorType.ArcMap).DistinctBy(s => s.MapId).ToList().ForEach(c =>
                {
                    ContextMenuElement connector = new ContextMenuElement()
                    {
                        Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetNotConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                    };
                    this.ProjectService.EsriProjectConnectionManager.NotConnectedProjectServices.Where(s => s.Value.IsLayerMapable).Select(s => s.Key).ToList().Union(this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(x => x.IsMapableLayers && x.WcfConnection.ConnectorType == ConnectorType.HTTP).Select(e => e.ProjectServiceID)).ToList().ForEach(serviceId =>
                    {
                        ContextMenuElement reconnector = new ContextMenuElement()
                        {
                            Text = string.Format("{0}", BralemexSchemaGisServicesService.GetServiceNameByServiceId(this.ConfigurationProfile, LoadingTreeview.ProjectConfig, serviceId, true))
                        };
                        reconnector.Command = new DelegatedCommand(o => true, (o) =>
                        {
                            this.ProjectService.EsriProjectConnectionManager.ConnectServiceAndShowDialogIfNeeded(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, serviceId, c, () =>
                            {
                                this.ConnectedServicesUpdated();
                            });
                            return Task.FromResult(0);
                        });
                        connector.SubContextMenuElements.Add(reconnector);
                    });
                    connectElement.SubContextMenuElements.Add(connector);
                });



                this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP && c.WcfConnection.ConnectorType != ConnectorType.ArcMap).ToList().ForEach(c =>
                {
                    ContextMenuElement disconnector = new ContextMenuElement()
                    {
                        Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                    };
                    disconnector.Command = new DelegatedCommand(o => true, (o) =>
                    {
                        this.ProjectService.EsriProjectConnectionManager.DisconnectService(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, c, () =>
                        {
                            this.ConnectedServicesUpdated();
                        });
                        return Task.FromResult(0);
                    });
                    disconnectElement.SubContextMenuElements.Add(disconnector);
                });
                return;
            }

            // No client chosen yet, so every non-HTTP connector is offered for connecting and
            // disconnecting.
            this.ProjectService.EsriProjectConnectionManager.EsriConnectionsNotConnected.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP).DistinctBy(s => s.MapId).ToList().ForEach(c =>
            {
                ContextMenuElement connector = new ContextMenuElement()
                {
                    Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetNotConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                };
                this.ProjectService.EsriProjectConnectionManager.NotConnectedProjectServices.Where(s => s.Value.IsLayerMapable).Select(s => s.Key).ToList().Union(this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(x => x.IsMapableLayers && x.WcfConnection.ConnectorType == ConnectorType.HTTP).Select(e => e.ProjectServiceID)).ToList().ForEach(serviceId =>
                {
                    ContextMenuElement reconnector = new ContextMenuElement()
                    {
                        Text = string.Format("{0}", BralemexSchemaGisServicesService.GetServiceNameByServiceId(this.ConfigurationProfile, LoadingTreeview.ProjectConfig, serviceId, true))
                    };
                    reconnector.Command = new DelegatedCommand(o => true, (o) =>
                    {
                        this.ProjectService.EsriProjectConnectionManager.ConnectServiceAndShowDialogIfNeeded(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, serviceId, c, () =>
                        {
                            this.ConnectedServicesUpdated();
                        });
                        return Task.FromResult(0);
                    });
                    connector.SubContextMenuElements.Add(reconnector);
                });
                connectElement.SubContextMenuElements.Add(connector);
            });



            this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP).ToList().ForEach(c =>
            {
                ContextMenuElement disconnector = new ContextMenuElement()
                {
                    Text = ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(LoadingTreeview.ProjectConfig, c)
                };
                disconnector.Command = new DelegatedCommand(o => true, (o) =>
                {
                    this.ProjectService.EsriProjectConnectionManager.DisconnectService(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview.ProjectConfig, this.LoadinTreeViewProjectName, c, () =>
                    {
                        this.ConnectedServicesUpdated();
                    });
                    return Task.FromResult(0);
                });
                disconnectElement.SubContextMenuElements.Add(disconnector);
            });

        }

        /// <summary>
        /// Forces a reload of the HTTP services between setting and clearing the busy state. The
        /// RequestMapToNewUrl event calls this.
        /// </summary>
        public void RefreshHttpServices()
        {

            DispatcherHelper.SetWindowBusyState(true);
            LoadWcfConnectedServiceIDs(false, false, true);
            DispatcherHelper.SetWindowBusyState(false);
        }

        /// <summary>
        /// Asks the connection manager to synchronise the map table of contents for the project
        /// when needed, then refreshes the connection bindings.
        /// </summary>
        public void ConnectedServicesMapLayers()
        {
            if (LoadingTreeview != null)
            {
                ProjectService.EsriProjectConnectionManager.SynchroniseTocIfNecessary(LoadingTreeview.ProjectConfig, null, false);

                ConnectedServicesUpdated();
            }
        }


        /// <summary>
        /// These four methods re-notify one client's group of properties. ConnectedServicesUpdated
        /// does all of them together with the HTTP and tooltip properties.
        /// </summary>
        public void ArcMapConnectedUpdated()
        {
            NotifyOfPropertyChange(() => ArcMapConnected);
            NotifyOfPropertyChange(() => ArcMapNotConnected);
            NotifyOfPropertyChange(() => ArcMapConnecting);
        }
        public void ConnectedArcMapServicesUpdated()
        {
            NotifyOfPropertyChange(() => ConnectedServicesArcMap);
        }
        public void ArcGisProConnectedUpdated()
        {
            NotifyOfPropertyChange(() => ArcGisProConnected);
            NotifyOfPropertyChange(() => ArcGisProNotConnected);
            NotifyOfPropertyChange(() => ArcGisProConnecting);
        }
        public void ConnectedArcGisProServicesUpdated()
        {
            NotifyOfPropertyChange(() => ConnectedServicesArcGisPro);
        }
        /// <summary>
        /// Every connection-derived property is re-notified here. A new connection-bound property
        /// must be added to this list to refresh after WCF events, timer ticks and menu commands.
        /// </summary>
        private void ConnectedServicesUpdated()
        {


            NotifyOfPropertyChange(() => ConnectedServicesArcMap);
            NotifyOfPropertyChange(() => ArcMapConnected);
            NotifyOfPropertyChange(() => ArcMapNotConnected);
            NotifyOfPropertyChange(() => ArcMapConnecting);
            NotifyOfPropertyChange(() => ConnectedServicesArcGisPro);
            NotifyOfPropertyChange(() => ArcGisProConnected);
            NotifyOfPropertyChange(() => ArcGisProNotConnected);
            NotifyOfPropertyChange(() => ArcGisProConnecting);
            NotifyOfPropertyChange(() => ConnectedServicesHttp);
            NotifyOfPropertyChange(() => IsConnectedServicesHttp);
            NotifyOfPropertyChange(() => ConnectedServicesArcMapTooltip);
            NotifyOfPropertyChange(() => ConnectedServicesArcGisProTooltip);
            NotifyOfPropertyChange(() => ConnectedServicesHttpTooltip);
            NotifyOfPropertyChange(() => ConnectedServicesHttpPopup);
            NotifyOfPropertyChange(() => NotConnectionedEsriLayers);
            NotifyOfPropertyChange(() => NotConnectionedEsriLayersToolTip);
        }

        /// <summary>
        /// Written only by WcfConnectionManager_WcfDebugInformationChanged.
        /// </summary>
        public string DebugConnectionInformation { get; private set; }

        #endregion








        /// <summary>
        /// Keep-alive ping to each non-HTTP connection's map. The interval is re-read on each tick,
        /// so a configuration change applies from the next tick. With a non-positive timeout the
        /// tick does nothing but keeps firing at the old interval.
        /// </summary>
        private void _WcfPingConnectorsTimer_Tick(object sender, EventArgs e)
        {
            if (Ixvetia.Shared.Configuration.WcfClientDiscoveryTimeout.TotalMilliseconds <= 0)
            {
                return;
            }

            this._WcfPingConnectorsTimer.Interval = Ixvetia.Shared.Configuration.WcfClientDiscoveryTimeout;

            // Null entries are skipped. An entry with a null WcfConnection still passes the filter
            // (null differs from HTTP) and fails inside the try. Ping failures are logged at debug
            // level, and anything else thrown is swallowed so one connector does not stop the
            // others.
            this.ProjectService.EsriProjectConnectionManager.EsriConnectionsThreadSafeCopy.Where(x => x != null && x.WcfConnection?.ConnectorType != ConnectorType.HTTP).ToList().ForEach(delegate (EsriConnectorProjectConnectionServiceMapping ec)
            {
                try
                {
                    WcfHelper.Using<DuplexServiceClient>(ec.WcfConnection.GetNewDuplexServiceClient(), delegate (DuplexServiceClient channel)
                    {
                        channel.PingWebOfficeAuthorToMapConnected(ec.MapId);
                    }, new Action<Exception>(delegate (Exception exception)
                    {
                        this._Logger.Debug($"Error Pinged: {ec.WcfConnection.InstanceGuid} ->  {ec.MapType} {ec.MapName} {ec.MapId}");
                    }));
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Periodic full reload of connection IDs with default arguments. As with the ping timer,
        /// the interval is re-read each tick.
        /// </summary>
        private void _RefreshWcfConnectionsTimer_Tick(object sender, EventArgs e)
        {
            if (Ixvetia.Shared.Configuration.RefreshEnforceLoadWcfConnectedServiceIDs.TotalMilliseconds <= 0)
            {
                return;
            }

            this._RefreshWcfConnectionsTimer.Interval = Ixvetia.Shared.Configuration.RefreshEnforceLoadWcfConnectedServiceIDs;
            this.LoadWcfConnectedServiceIDs();
        }


        /// <summary>
        /// Both timers run on the application dispatcher at background priority, so ticks execute
        /// on the UI thread. Without a WPF Application they are null, and the constructor and
        /// Dispose skip them.
        /// </summary>
        private DispatcherTimer _WcfPingConnectorsTimer = Application.Current == null ? null : new DispatcherTimer(DispatcherPriority.Background, Application.Current.Dispatcher);
        private DispatcherTimer _RefreshWcfConnectionsTimer = Application.Current == null ? null : new DispatcherTimer(DispatcherPriority.Background, Application.Current.Dispatcher);
        /// <summary>
        /// Single entry point to the connection manager's load. It passes this window as message
        /// handler, the application configuration tree view looked up with null and false, and the
        /// project configuration and name, which are null without a tree view. The callback
        /// re-notifies every connection binding.
        /// </summary>
        private void LoadWcfConnectedServiceIDs(bool isFirstTimeLoaded = false, bool autoMapLayers = false, bool forceHttpReload = false, bool hasCommunicationState = false, CommunicationState state = CommunicationState.Faulted)
        {
            this.ProjectService.EsriProjectConnectionManager.LoadWcfConnectedServiceIDs(this, this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, false)?.ProjectConfig, LoadingTreeview?.ProjectConfig, LoadinTreeViewProjectName, isFirstTimeLoaded, autoMapLayers, forceHttpReload, hasCommunicationState, state, () =>
            {
                this.ConnectedServicesUpdated();
            });
        }

        /// <summary>
        /// For ArcMap and ArcgisPro, the connecting flag follows e.IsRunning unless the state is
        /// Faulted, which forces it to false. For example, when ArcMap reports Opened with
        /// IsRunning true, ArcMapConnecting reads true and ArcMapConnected false until a later
        /// event clears the flag.
        /// </summary>
        private void WcfConnectionManager_WcfClientStatusChanged(object sender, WcfStatusEventArgs e)
        {
            if (e.ConnectorType == ConnectorType.ArcMap)
            {
                if (e.State != CommunicationState.Faulted)
                {

                    this.ConnectingArcMap = e.IsRunning;

                }
                else
                {
                    this.ConnectingArcMap = false;

                }
                this.ConnectedArcMapServicesUpdated();
                this.ArcMapConnectedUpdated();
            }
            if (e.ConnectorType == ConnectorType.ArcgisPro)
            {
                if (e.State != CommunicationState.Faulted)
                {

                    this.ConnectingArcGisPro = e.IsRunning;

                }
                else
                {
                    this.ConnectingArcGisPro = false;

                }
                this.ConnectedArcGisProServicesUpdated();
                this.ArcGisProConnectedUpdated();
            }
            // Every status event reloads connection IDs. A faulted event also passes
            // hasCommunicationState true together with its state.
            if (e.State != CommunicationState.Faulted)
            {
                LoadWcfConnectedServiceIDs(false, false);
            }
            else
            {
                LoadWcfConnectedServiceIDs(false, false, false, true, e.State);
            }

            this.ConnectedServicesUpdated();
        }

        /// <summary>
        /// Unix time in milliseconds of the last reload driven by a map-state event, shared across
        /// all connector types.
        /// </summary>
        long _LastHttpMapChangedEvent = 0;
        private void WcfConnectionManager_WcfEventService(object sender, WcfEvent e)
        {
            if (LoadingTreeview == null)
            {
                return;
            }

            if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.MapStateChanged || e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.RuntimeTocExpandChanged)
            {
                // Throttles HTTP map-state events to one reload per 4 seconds, and an event of any
                // connector type updates the timestamp. Example: with the last reload at 10,000
                // ms, an HTTP event at 12,500 ms finds 10,000 > 8,500 and returns. One at 15,000
                // ms finds 10,000 > 11,000 false and reloads. The early return also skips
                // forwarding below.
                if (_LastHttpMapChangedEvent > (Ixvetia.Shared.Helper.TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - TimeSpan.FromSeconds(4).TotalMilliseconds) && e.ConnectorType == ConnectorType.HTTP)
                {
                    return;
                }

                _LastHttpMapChangedEvent = Ixvetia.Shared.Helper.TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

                LoadWcfConnectedServiceIDs(false,false);

                this.ConnectedServicesUpdated();
            }

            // Every event that gets this far is forwarded to the connection event manager together
            // with the project configuration.
            this.ProjectService.EsriProjectConnectionManager.EsriConnectorProjectConnectionEventManager.WcfConnectionManager_WcfEventService(this, LoadingTreeview?.ProjectConfig, e);


            if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.ConnectToMapServices)
            {
                this.ConnectedServicesUpdated();
            }

            // ArcMap and ArcgisPro events publish ActiveMapWindowHasChanged on the UI thread with
            // the project configuration.
            if (e.ConnectorType == ConnectorType.ArcMap || e.ConnectorType == ConnectorType.ArcgisPro)
            {
                DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Event(Shared.Event.EventType.ActiveMapWindowHasChanged, LoadingTreeview?.ProjectConfig));//send map information
            }
        }


        #region RIBBON

        public void RibbonWOMenuShowWebOfficeUrls(bool hasBeenPublished)
        {
            // Shows the published-project view for the project's WO id and configuration. The
            // publish callback in RibbonWOMenuShowPublish passes true.
            new RibbonActionPublish().DoAction(this.ProjectPublishedVM, LoadingTreeview?.WOProjectId, LoadingTreeview.ProjectConfig, hasBeenPublished);
        }

        /// <summary>
        /// Asks about unsaved edits first. Cancel aborts; Yes saves the project and then the
        /// changed special configurations, both awaited; No publishes without saving. The callback
        /// then shows the published URLs. Before loading completes, the request is queued for
        /// ProjectLoaded.
        /// </summary>
        public async Task RibbonWOMenuShowPublish()
        {
            if (IsProjectLoaded && LoadingTreeview != null)
            {
                if (LoadingTreeview.HasChanges == true)
                {
                    bool? result = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNoCancel, String.Format(GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_CHANGES"), FileName));
                    if (result == null)
                    {
                        return;
                    }

                    if (result == true)
                    {
                        await ProjectSaveAsync();
                        await ProjectSaveConfigurations();
                    }
                }


                await this.ProjectService.WOShowPublish(_WindowId, delegate
                {
                    RibbonWOMenuShowWebOfficeUrls(true);
                });

            }
            else
            {
                _AfterLoadedPublish = true;
                DispatcherHelper.SetWindowBusyState(true);
            }
        }

        public void RibbonWOMenuShowLandingpage()
        {
            new RibbonActionShowLandingPage().DoAction(ConfigurationProfile);
        }

        public void RibbonWOMenuShowUMAdminWeb()
        {
            new RibbonActionShowUMAdminWebPage().DoAction(ConfigurationProfile);
        }
        public void RibbonWOMenuShowArcgisServermanager()
        {
            new RibbonActionShowArcGISServerManager().DoAction(this.ArcGISServerManagerViewModel, this.NotificationService, this.ConfigurationProfile);
        }



        public void RibbonWOMenuShowBribero()
        {
            this.ProjectService.WOShowBribero();
        }

        public void RibbonWOMenuShowReload()
        {
            new RibbonActionReloadWebOffice().DoAction(this.NotificationService, this.ProjectService.BribeRoService);
        }

        public void RibbonWOMenuShowApplicationConfiguration()
        {
            // The special-configuration ribbon handlers turn any exception caught here into an
            // error notification, passing the exception along.
            try
            {
                new RibbonActionShowSpecialConfiguration().DoAction(this, this.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView(_WindowId, true));
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonWOMenuShowApplicationConfiguration(): " + ex.Message, false, false, ex);
            }
        }

        public void RibbonWOMenuShowEsriResourceProxyConfiguration()
        {
            try
            {
                new RibbonActionShowSpecialConfiguration().DoAction(this, this.ProjectService.SpecialConfigurationManager.GetEsriResourceProxyConfiguration());
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonWOMenuShowEsriResourceProxyConfiguration(): " + ex.Message, false, false, ex);
            }
        }

        public async Task RibbonWOMenuShowPlanningInformationConfiguration()
        {
            try
            {
                await new RibbonActionShowSpecialConfiguration().DoAction(this, this.ProjectService.SpecialConfigurationManager.GetPlanningInformationConfiguration());
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonWOMenuShowPlanningInformationConfiguration(): " + ex.Message, false, false, ex);
            }
        }

        public void RibbonWOMenuShowMobilePlusConfiguration()
        {
            try
            {
                new RibbonActionShowSpecialConfiguration().DoAction(this, this.ProjectService.SpecialConfigurationManager.GetMobilePlusConfiguration(_WindowId));
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonWOMenuShowMobilePlusConfiguration(): " + ex.Message, false, false, ex);
            }
        }

        public async void RibbonWOMenuShowApplicationTextMessages()
        {
            try
            {
                new RibbonActionSetWebOfficeTexts().DoAction(this, this.ProjectService.SetWebOfficeTextsViewModel);
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonWOMenuShowApplicationTextMessages(): " + ex.Message, false, false, ex);
            }
        }

        public void RibbonWOMenuShowApplicationLegendTexts()
        {
            NotificationService.ShowNotificationByMessage(NotificationType.Error, "NotImplementedException: Legend Text download to WO is not implemented yet.");
        }

        /// <summary>
        /// Guard for actions that need a project: returns false and shows an error notification
        /// when no tree view is loaded.
        /// </summary>
        bool IsProjectLoadedElseShowError()
        {
            if (LoadingTreeview == null)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_PROJECT_NOT_LOADED"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inverse guard: returns true and shows an error notification when a project is loaded.
        /// RibbonWOMenuShowCheckAllProjects uses it, so that check runs only in a window without a
        /// project.
        /// </summary>
        bool IsProjectLoadedShowError()
        {
            if (LoadingTreeview != null)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_PROJECT_LOADED"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the Special Configuration if loaded, otherwise returns the Project
        /// </summary>
        public XmlTreeViewModel SelectedTreeView
        {
            get
            {
                // A loaded special configuration wins over the project tree, and null means
                // neither is open.
                if (ProjectService != null && this.ProjectService.GetSpecialConfigurationLoaded(this._WindowId) != null)
                {
                    return this.ProjectService.GetSpecialConfigurationLoaded(this._WindowId);
                }
                else if (LoadingTreeview != null)
                {
                    return LoadingTreeview;
                }

                return null;
            }
        }

        public async void RibbonWOMenuShowApplicationTranslations()
        {
            await new RibbonActionTranslations().DoAction(this, this.ProjectService.TranslateLanguagesWizard);
        }

        public async void RibbonWOMenuShowCheckAllProjects()
        {
            if (IsProjectLoadedShowError())
            {
                return;
            }

            new RibbonActionShowCheckAllProjects().DoAction(this);
        }


        public void RibbonWOMenuShowUserManual()
        {
            new RibbonActionShowUserManual().DoAction();
        }

        public void RibbonExtrasMenuShowProjectionHelper()
        {
            new RibbonActionShowProjectionHelper().DoAction();
        }

        public async Task RibbonExtrasMenuCopyXMLToClipboard()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionCopyXmlToClipboard().DoAction(NotificationService, LoadingTreeview.ProjectConfig);
        }

        public async Task RibbonExtrasMenuCopySchemaKeys()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }
            await new RibbonActionDebugOutputSchemaKeys().DoAction(NotificationService, LoadingTreeview.ProjectConfig);
        }

        public async Task RibbonExtrasMenuShowUmdbInformation()
        {
            await new RibbonActionShowUmdbInformation().DoAction(this);
        }

        public async Task RibbonExtrasMenuLocaliseElementAttributeLocation()
        {
            await new RibbonActionShowElementAttributLocation().DoAction(this);
        }

        public async Task RibbonExtrasMenuShowPasswordTool()
        {
            await new RibbonActionShowPasswordTool().DoAction(this);
        }

        public async Task RibbonExtrasMenuShowDeveloperPlayground()
        {
            await new RibbonExtrasMenuShowDeveloperPlayground().DoAction(this);
        }

        public async Task RibbonExtrasMenuCreateSupportPackage()
        {
            await new RibbonActionCreateSupportPackage().DoAction(this, this.CreateSupportPackageViewModel, this.ProjectConfigurationDatabase, LoadingTreeview?.ProjectConfig);
        }

        public async Task RibbonExtrasMenuShowMissingSearchIndices()
        {
            await new RibbonActionShowMissingSearchIndices().DoAction(this);
        }

        public async void RibbonExtrasMenuShowMapServiceConnections()
        {
            try
            {
                await new RibbonActionMapServiceReplacement().DoAction(this, this.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView(null, true), this.NotificationService, this.ConfigurationProfile, this.MapServiceConnectionReplacementViewModel);
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonExtrasMenuShowMapServiceConnections(): " + ex.Message + " " + ex.StackTrace);
            }
        }

        public async void RibbonExtrasMenuShowURL()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            await new RibbonActionUrlPathReplacement().DoAction(this, this.NotificationService, this.ConfigurationProfile, this.UrlPathReplacementViewModel, LoadingTreeview.ProjectConfig);
        }

        public void RibbonWizzardMenuSetEditLayer()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionSetEditLayerWizard().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public void RibbonWebMapMenuShowPortalConnections()
        {
            new NavigationService().OpenPortals(EventAggregator, this);
        }

        public async void RibbonWebMapMenuOpenActivePortalConnection()
        {
            new RibbonActionShowActivePortal().DoAction(NotificationService, PortalsManagerService);
        }

        public async void RibbonWebMapMenuShowArcGisOnlineAssistant()
        {
            await new RibbonActionOpenArcGisOnlineAssistant().DoAction();
        }

        public async void RibbonWebMapMenuShowArcGisAssistant()
        {
            await new RibbonActionOpenArcGisAssistant().DoAction();
        }

        public async void RibbonWebMapMenuShowGeocortexItemManager()
        {
            await new RibbonActionOpenGeocortexItemManager().DoAction();
        }

        public async void RibbonWebMapMenuSaveWebMap()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            await new RibbonActionSaveWebMap().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public async void RibbonWebMapMenuOverwriteWebMap()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            await new RibbonActionOverwriteWebMap().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public void RibbonWizzardMenuAddLayer()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionAddLayerAssistant().DoAction(this);
        }

        public void RibbonWizzardMenuConfigurePrinttemplates()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionPrintWizard().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public void RibbonWizzardMenuAddService()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionAddServiceAssistant().DoAction(this);
        }

        public void RibbonWizzardMenuSetLayerQuery()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionSetQueryLayers().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public async Task RibbonWizzardDefineSelectableLayers()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            await new RibbonActionSelectIdentifyLayerWizard().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public void ReinstallProduct()
        {
            // Passes HasChanges to the uninstall service. On a true result, Environment.Exit ends
            // the process at once, without Caliburn's close guards or any save question.
            if (new UpdateService().UninstallProduct(NotificationService, MessageDialogService, HasChanges, true))
            {
                Environment.Exit(0);
            }
        }

        public void OpenSettings()
        {
            new NavigationService().OpenSettings(EventAggregator, this);
        }

        public async void RibbonWizzardCreateIntegration()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            await new RibbonActionIntegrationWizard().DoAction(LoadingTreeview.ProjectConfig, this);
        }

        public void RibbonWizzardMenuConfigureFullTextSearch()
        {
            if (!IsProjectLoadedElseShowError())
            {
                return;
            }

            new RibbonActionFullTextSearchWizard().DoAction(this.ProjectService, LoadingTreeview.ProjectConfig, this);
        }

        public async void RibbonExtrasMenuUMDBSynch()
        {
            await new RibbonActionSynchroniseUserUmdb().DoAction(this);
        }

        public async void RibbonExtrasMenuUMDBGoLive()
        {
            await new RibbonActionGoLiveUmdb().DoAction(this);
        }

        public async void RibbonExtrasMenuUMDBExport()
        {
            await new RibbonActionExportUmdb().DoAction(this, this.ProjectService?.UserManagementService, this.FileDialogsService);
        }

        public async void RibbonExtrasMenuUMDBRecover()
        {
            // Both user-management actions return silently when the adapter reports the service
            // not running. Recover checks ProjectService's service, while the cleanup action
            // checks the one given to the constructor.
            if (new UserManagementProjectAdapter().IsRunning(this.ProjectService.UserManagementService) == false)
            {
                return;
            }
            await new RibbonActionRecoverUmdb().DoAction(this, this.ProjectService.UserManagementService, this.MessageDialogService, this.FileDialogsService);
        }

        public async void RibbonExtrasMenuShowCleanUMDB()
        {
            if (new UserManagementProjectAdapter().IsRunning(this._UserManagement) == false)
            {
                return;
            }
            await new RibbonActionCleanupUmdbWizard().DoAction(this);
        }

        public void RibbonEditMenuSaveProject()
        {
            // Starts the save without awaiting it, so this handler returns before saving ends; the
            // configurations handler below does the same.
            this.ProjectSaveAsync();
        }

        public void RibbonWOMenuSaveProjectConfigurations()
        {
            this.ProjectSaveConfigurations();
        }

        public void ShowAssistant(AssistantViewModel assistant)
        {
            // Sets the assistant on the project tree and raises the tree's own notification.
            // Without a tree view nothing happens; HideAssistant clears the assistant the same
            // way.
            if (LoadingTreeview != null)
            {
                LoadingTreeview.AssistantViewModel = assistant;
                this.LoadingTreeview.NotifyOfPropertyChange(() => this.LoadingTreeview.AssistantViewModel);
            }
        }

        public void HideAssistant()
        {
            if (LoadingTreeview != null)
            {
                LoadingTreeview.AssistantViewModel = null;
                this.LoadingTreeview.NotifyOfPropertyChange(() => this.LoadingTreeview.AssistantViewModel);
            }
        }


        /// <summary>
        /// Set the ActiveItem to the specified item.
        /// </summary>
        /// <param name="key">
        /// Key of TreeItem.
        /// </param>
        public bool RibbonEditMenuShow(string key)
        {
            // Overload that hides the assistant before switching the filter.
            return RibbonEditMenuShow(key, true);
        }

        /// <summary>
        /// Set the ActiveItem to the specified item.
        /// </summary>
        /// <param name="key">
        /// Key of TreeItem.
        /// </param>
        /// <param name="isCloseAssistant">
        /// If true Assistant will be closed
        /// </param>
        public bool RibbonEditMenuShow(string key, bool isCloseAssistant)
        {
            if (isCloseAssistant)
            {
                HideAssistant();
            }

            // If the project is not loaded yet, the window is set busy.
            // StartElementFilterSelectionChanged then stores the filter for replay, and
            // ProjectLoaded clears the busy state for configurations other than common ground.
            if (!IsProjectLoaded)
            {
                DispatcherHelper.SetWindowBusyState(true);
            }

            string filterString = null;
            // Maps a ribbon key to the schema element whose subtree the tree view shows. The ALL
            // key maps to null, meaning no filter.
            switch (key)
            {
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL":
                    filterString = null;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_PROJECT":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_SETTINGS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DEFAULTS_COMMON;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_CUSTOMERINFO":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_CUSTOM;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_DBCONNECTIONS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DBCONNECTS;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_TABLES":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_TABLES;
                    break;
                case "RIBBONBAR_EDIT_TAB_COMMON_GROUP_GEOBOOKMARKS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS;
                    break;
                case "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_GEOLOCATORS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_GEOLOCATORS;
                    break;
                case "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_WFS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_WFC_SERVICES;
                    break;
                case "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_NETWORKANALYSIS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_NETWORKANALYSIS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_PROJECTCONFIGURATION":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG;
                    break;
                case RIBBONBAR_EDIT_TAB_WO_GROUP_TOOLS:
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_TOC":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_PRINT":
                    // The export-print element is chosen only when the print-tool check is false
                    // with the false argument and true with the true argument. Every other
                    // combination uses ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_ESRI_PRINT.
                    if (new BralemexSchemaPrintService().HasToolPrint(LoadingTreeview?.ProjectConfig?.XmlModel, false) == false && new BralemexSchemaPrintService().HasToolPrint(LoadingTreeview?.ProjectConfig?.XmlModel, true) == true)
                    {

                        filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_TOOLGROUP_EXPORT_PRINT;

                    }
                    else
                    {
                        filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_ESRI_PRINT;
                    }
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_FILTER":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_FILTER_FUNCTION;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_EPAPER":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_EPAPER;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_FULLTEXTSEARCH":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_FULLTEXT_SEARCH;
                    break;
                case "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPELEMENTS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_TOOLBAR":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLBAR;
                    break;
                case RIBBONBAR_EDIT_TAB_CORE_GROUP_RIBBONS:
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_RIBBONS;
                    break;
                case "RIBBONBAR_EDIT_TAB_CORE_GROUP_TIMEAWARENESS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_TIMEAWARENESS;
                    break;
                case "RIBBONBAR_EDIT_TAB_CORE_GROUP_QUICKTOOLS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_QUICKTOOLS;
                    break;
                case "RIBBONBAR_EDIT_TAB_CORE_GROUP_RANGESLIDERS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_RANGE_SLIDERS;
                    break;
                case "RIBBONBAR_EDIT_TAB_MAPS_GROUP_REPMODELS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_SNAPLAYERS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_SNAPLAYERS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_EDITLAYERS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_EDITLAYERS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_TERRAIN":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TERRAINLAYERS;
                    break;
                case "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION;
                    break;
                case "RIBBONBAR_EDIT_TAB_MAPS_GROUP_BASEMAPS":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS;
                    break;
                case "RIBBONBAR_EDIT_TAB_WO_GROUP_QUERIES":
                    filterString = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST;
                    break;
                default:
                    // An unknown key shows an error, leaves filterString null and still applies
                    // it, so the tree ends up unfiltered with the key as its title.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("ProjectViewModel.RibbonEditMenuShow(): filterElement for key {0} not found.", key));
                    break;
            }
            this.StartElementFilterSelectionChanged(filterString, key);

            // Publish event for UI/UX Test-Script

            DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.XMLTreeItemSelected));

            // Returns true for every key, known or not.
            return true;
        }
        
        public void StartElementFilterSelectionChanged(string filterString, string titleKey)
        {
            // With a tree view, the filter is applied, the tree becomes the active screen if it is
            // not already, and the filter is applied again after that activation. Without a tree
            // view, the filter and title key are stored for ProjectLoaded to replay.
            if (LoadingTreeview != null)
            {
                LoadingTreeview.StartElementFilterSelectionChanged(filterString);

                if (base.ActiveItem != LoadingTreeview)
                {
                    // Activating null and clearing ActiveItem moves the conductor off the current
                    // screen before the tree is activated. CheckAccess on the platform provider,
                    // called by reflection, confirms the UI thread; on any other thread activation
                    // throws.
                    base.ActivateItemAsync(null);
                    base.ActiveItem = null;

                    if ((bool)Ixvetia.Shared.Helper.ReflectionHelper.InvokeMethod(PlatformProvider.Current, "CheckAccess", new object[0]))
                    {
                        base.ActivateItemAsync(LoadingTreeview);
                    }
                    else
                    {
                        throw new Exception("Thread to activate configuration is blocked. This should not happen. If it happens only in tests.");
                    }
                    NotifyOfPropertyChange(() => this.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                    NotifyOfPropertyChange(() => this.IsConfigurationOpen);
                    DispatcherHelper.PublishOnUiThreadSupportTesting(this._EventAggregator, new Event(Shared.Event.EventType.XMLTreeItemSelected));
                }

                LoadingTreeview.StartElementFilterSelectionChanged(filterString);

                // A null title key leaves the tree's title unchanged.
                if (titleKey != null)
                {
                    LoadingTreeview.Title = titleKey;
                }
            }
            else
            {
                if (titleKey != null)
                {
                    _OpenTitleKey = titleKey;
                }
                // The stored filter is overwritten even with null, while a null title key keeps
                // the stored one.
                _OpenFilter = filterString;
            }
            // Element check results of the tree view are cleared after every filter change.
            LoadingTreeview?.CheckElementsService?.ClearChecking();
        }


        #endregion RIBBON

        #region UserManagement

        public string UserManagementConnectedLog
        {
            get
            {
                try
                {
                    // Outside debug mode the log part is empty and gets replaced by the
                    // no-action-log text. In debug mode each log entry becomes a time: entry line.
                    // With no user management service, string.Join receives null and throws, and
                    // the catch turns that into an empty string.
                    string result =
                        (this.ConfigurationProfile.IsDebugMode == false)
                        ? ""
                        : string.Join("\n", this._UserManagement?.ConnectionService.ActionLog.Select(s => string.Format("{0}: {1}", s.CreationDate.ToLongTimeString(), s)));

                    if (string.IsNullOrEmpty(result))
                    {
                        result = GlobalisationHelper.LocaliseString("FOOTER_USERMANAGEMENT_CONNECTED_NO_ACTIONLOG");
                    }
                    return GlobalisationHelper.LocaliseString("FOOTER_USERMANAGEMENT_CONNECTED") + "\n" + result;
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public void UpdateUserManagementContextItems()
        {
            // The list is cleared on the calling thread but refilled through the UI dispatcher.
            // Copy-to-clipboard is added only in debug mode, and synchronise is enabled only if a
            // project was loaded when the menu was built.
            UserManagementContextItems.Clear();
            ContextMenuElement elementCopyToClipboard = new ContextMenuElement()
            {
                Text = GlobalisationHelper.LocaliseString("FOOTER_USERMANAGEMENT_CONNECTED_CONTEXTMENU_COPY_TO_CLIPBOARD")
            };
            elementCopyToClipboard.Command = new DelegatedCommand(o => true, (o) =>
            {
                Clipboard.SetText(UserManagementConnectedLog);
                return Task.FromResult(0);
            });

            ContextMenuElement elementSynchroniseUmdb = new ContextMenuElement()
            {
                Text = GlobalisationHelper.LocaliseString("FOOTER_USERMANAGEMENT_CONNECTED_CONTEXTMENU_SYNCHRONISE"),
                IsElementEnabled = IsProjectLoaded
            };
            // Synchronisation runs synchronously inside the command, bracketed by the busy state.
            elementSynchroniseUmdb.Command = new DelegatedCommand(o => true, (o) =>
            {
                DispatcherHelper.SetWindowBusyState(true);
                LoadingTreeview.XmlTreeViewProjectService.SynchroniseUmdb(this.ConfigurationProfile, LoadingTreeview?.UserManagementService, LoadingTreeview?.ProjectConfig, true, true);
                DispatcherHelper.SetWindowBusyState(false);
                return Task.FromResult(0);
            });

            if (this.ConfigurationProfile.IsDebugMode)
            {
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(delegate
                {
                    this.UserManagementContextItems.Add(elementCopyToClipboard);
                });
            }

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(delegate
            {
                this.UserManagementContextItems.Add(elementSynchroniseUmdb);
            });
        }

        private void _UserManagement_StatusChanged(object sender, EventArgs e)
        {
            // Events with other argument types are ignored.
            UserManagementConnectionServiceEventArgs evnt = e as UserManagementConnectionServiceEventArgs;
            if (evnt != null)
            {
                this.IsUserManagementRunning = evnt.IsRunning;
                NotifyOfPropertyChange(() => IsUserManagementRunning);
            }
        }

        #endregion UserManagement

        #region WebOffice

        private void _WebOfficeService_StatusChangedEvent(bool status, bool hasChanged)
        {
            // Only the status is stored; the hasChanged flag is not used here.
            this.IsWebOfficeRunning = status;
            NotifyOfPropertyChange(() => IsWebOfficeRunning);
        }

        public bool IsSchema10402OrNewer
        {
            get
            {
                // Delegates to the shell manager and is not re-notified from this class.
                return this.ShellManagerService.IsSchema10402OrNewer;
            }
        }
        #endregion WebOffice        

        /// <summary>
        /// Each HandleAsync runs the synchronous handler and returns a completed task.
        /// </summary>
        public Task HandleAsync(Event<XmlTreeModelElement> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return Task.CompletedTask; }

        public void Handle(Event<XmlTreeModelElement> message)
        {
            // A changed map display in the application configuration reloads connection IDs. A
            // request to map to a new URL forces an HTTP reload through RefreshHttpServices.
            if (message.EventType == Shared.Event.EventType.ApplicationConfigMapDisplayChanged)
            {
                LoadWcfConnectedServiceIDs(false,false);
            }
            if (message.EventType == Shared.Event.EventType.RequestMapToNewUrl)//topics
            {
                RefreshHttpServices();
            }
        }

        public Task HandleAsync(Event<Tuple<IXmlElement, string>> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return Task.CompletedTask; }

        public void Handle(Event<Tuple<IXmlElement, string>> message)
        {
        }

        #region IDisposable

        private void ProjectClosed()
        {
            this.WcfConnectionManager.WcfClientStatusChanged -= this.WcfConnectionManager_WcfClientStatusChanged;
            this.WcfConnectionManager.WcfDuplexServiceEvent -= this.WcfConnectionManager_WcfEventService;
            this.WcfConnectionManager.WcfDebugInformationChanged -= WcfConnectionManager_WcfDebugInformationChanged;

            IWcfConnection wcfConnection = this.WcfConnectionManager.GetHttpConnection(this.WcfServerHttpService.InstanceID);
            if (wcfConnection != null)
            {
                WcfHelper.Using<ServiceManagerServiceClient>(wcfConnection.GetNewServiceManagerServiceClient(),
                    delegate (ServiceManagerServiceClient channel)
                    {
                        channel.ClearServiceList();
                    });
            }

            this.ShellManagerService.WindowWithEditAllCommonGroundProject?.OpenedProject?.LoadingTreeview?.EditAllCommonGroundProjectListViewModel?.ProjectClosed(this.AbsolutePath);
            LoadWcfConnectedServiceIDs(false, false, false, false, CommunicationState.Faulted);
        }

        public Task HandleAsync(Event message, System.Threading.CancellationToken cancellationToken) { Handle(message); return Task.CompletedTask; }

        public void Handle(Event message)
        {
            // Project comparisons use reference equality with the loaded configuration. Closing or
            // closed events for this project disable the tree, and an opened event for this
            // project, or one carrying no configuration, enables it. An opening event opens the
            // application configuration whichever project is opening.
            if (message.EventType == Shared.Event.EventType.AllCommonElementsProjectIsClosing)
            {
                if (message.ProjectConfiguration == LoadingTreeview?.ProjectConfig)
                {
                    IsTreeViewEnabled = false;
                }
            }
            if (message.EventType == Shared.Event.EventType.AllCommonElementsProjectIsOpening)
            {
                RibbonWOMenuShowApplicationConfiguration();
            }
            if (message.EventType == Shared.Event.EventType.AllCommonElementsProjectHasClosed)
            {
                if (message.ProjectConfiguration == LoadingTreeview?.ProjectConfig)
                {
                    IsTreeViewEnabled = false;
                }
            }
            if (message.EventType == Shared.Event.EventType.AllCommonElementsProjectHasOpened)
            {
                if (message?.ProjectConfiguration == null || message?.ProjectConfiguration == LoadingTreeview?.ProjectConfig)
                {
                    IsTreeViewEnabled = true;
                }
            }
            if (message.EventType == Shared.Event.EventType.ProjectOpened)
            {
                // After a project opens in any window, the schema version, debug flag,
                // user-management log and planning availability are re-read.
                NotifyOfPropertyChange(() => XsdVersionNumber);
                NotifyOfPropertyChange(() => IsInDebugMode);
                NotifyOfPropertyChange(() => UserManagementConnectedLog);
                NotifyOfPropertyChange(() => IsPlanningInformationConfigurationAvailable);
            }
            if (message.EventType == Shared.Event.EventType.HttpServiceConnectressetedr)
            {
                ConnectedServicesUpdated();
            }
            if (message.EventType == Shared.Event.EventType.ReloadToolbarRibbons)
            {
                // Reactivates the project tree without awaiting it, then re-notifies whether a
                // special configuration is open.
                base.ActivateItemAsync(LoadingTreeview);
                NotifyOfPropertyChange(() => IsApplicationConfigOrEsriResourceProxyConfigOpen);
            }
        }

        #endregion IDisposable

        /// <summary>
        /// Shows Infos with the given IMessageHandler.
        /// </summary>
        /// <param name="message">
        /// Message To Show
        /// </param>
        /// <param name="type">
        /// Type of Message
        /// </param>
        /// <param name="repeat"></param>
        public void ShowMessage(string message, MessageType type, bool repeat = true)
        {
            // With repeat false, the first call is remembered and later identical messages are
            // dropped. With repeat true, messages are shown every time and are not recorded.
            if (!repeat && this._AlreadyLoggedMessages.Contains(message))
            {
                return;
            }
            else if (!repeat)
            {
                this._AlreadyLoggedMessages.Add(message);
            }
            // Warning and Error keep their level, and any other MessageType shows as info. The
            // text gets an HTTP Service: prefix, so timeout becomes HTTP Service: timeout.
            NotificationService.ShowNotificationByMessage(type == MessageType.Warning ? NotificationType.Warning : type == MessageType.Error ? NotificationType.Error : NotificationType.Info , $"HTTP Service: {message}");
        }

        /// <summary>
        /// Asks the IMessageHandler for a yes/no answer.
        /// </summary>
        /// <param name="message">
        /// Message to ask the user about
        /// </param>
        /// <returns>
        /// Returns true if the user answered yes.
        /// Retruns false if the user answered no.
        /// </returns>
        public bool ShowYesNoQuestion(string message)
        {
            // A null dialog result makes Nullable.Value throw InvalidOperationException, so the
            // dialog must return an answer.
            return MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, message).Value;
        }

        public bool? ShowYesNoCancelQuestion(string message)
        {
            // A null result, which is Cancel, is returned as null.
            return MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNoCancel, message);
        }

        public Task HandleAsync(Event<Tuple<string, bool>> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return Task.CompletedTask; }

        /// <summary>
        /// Routes a ribbon edit request only to the window whose loaded configuration is the
        /// message's, compared by reference. Item1 is the key and Item2 says whether to close the
        /// assistant. With no project loaded, a message without a configuration also matches, since
        /// null equals null.
        /// </summary>
        public void Handle(Event<Tuple<string, bool>> message)
        {
            if (message.EventType == Shared.Event.EventType.RibbonEditMenuShow)
            {
                if (message.ProjectConfiguration == LoadingTreeview?.ProjectConfig)
                {
                    this.RibbonEditMenuShow(message.Data.Item1, message.Data.Item2);
                }
            }
        }

        public void Dispose()
        {
            // Undoes what ProjectLoaded and the constructor set up: the WCF handlers, the service
            // list on this window's HTTP connection, the edit-all project list entry, the
            // service-name cache, and finally the timers.
            this.WcfConnectionManager.WcfClientStatusChanged -= this.WcfConnectionManager_WcfClientStatusChanged;
            this.WcfConnectionManager.WcfDuplexServiceEvent -= this.WcfConnectionManager_WcfEventService;
            this.WcfConnectionManager.WcfDebugInformationChanged -= WcfConnectionManager_WcfDebugInformationChanged;

            IWcfConnection wcfConnection = this.WcfConnectionManager.GetHttpConnection(this.WcfServerHttpService.InstanceID);
            // The service list is cleared only if the WCF manager has a connection for this
            // window's HTTP instance ID.
            if (wcfConnection != null)
            {
                WcfHelper.Using<ServiceManagerServiceClient>(wcfConnection.GetNewServiceManagerServiceClient(),
                    delegate (ServiceManagerServiceClient channel)
                    {
                        channel.ClearServiceList();
                    });
            }
            // Tells the window editing all common ground elements, if there is one, that this path
            // was closed.
            this.ShellManagerService.WindowWithEditAllCommonGroundProject?.OpenedProject?.LoadingTreeview?.EditAllCommonGroundProjectListViewModel?.ProjectClosed(this.AbsolutePath);
            BralemexSchemaGisServicesService.ClearServiceNameCache();

            // Stop and clear Ping timer
            if (this._WcfPingConnectorsTimer != null)
            {
                this._WcfPingConnectorsTimer.Stop();
                this._WcfPingConnectorsTimer.Tick -= _WcfPingConnectorsTimer_Tick;
            }
            if (this._RefreshWcfConnectionsTimer != null)
            {
                // Mirrors the constructor's start condition, so a refresh timer that was never
                // started is left alone.
                if (Ixvetia.Shared.Configuration.RefreshEnforceLoadWcfConnectedServiceIDs.TotalMilliseconds > 0)
                {
                    this._RefreshWcfConnectionsTimer.Stop();
                    this._RefreshWcfConnectionsTimer.Tick -= _RefreshWcfConnectionsTimer_Tick;
                }
            }
        }
    }
}

/*
 * Window view model for the standalone authoring shell. It conducts one ProjectViewModel per
 * window, drives the ribbon application menu, and binds every application-profile setting to the
 * shared ConfigurationProfile. The project container is created lazily through ShellManagerService
 * the first time OpenedProject is read. OpenProject loads into that container when it is empty,
 * and otherwise asks ShellManagerService for a new window and finishes setup there. The
 * project-directory getter does the heavy work: except after close and on a first read with no
 * directory configured, each read calls ShellManagerService.UpdateXsdFile again, may show loading
 * text, picks a menu tab and releases a semaphore that callers can wait on. Setting changes write
 * straight into the profile and publish AssistantListViewUpdate, and Handle answers by
 * re-notifying all settings, so a bound view re-reads the directory getter and validates a changed
 * directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Caliburn.Micro;
using Infragistics.Windows.Ribbon;
using log4net;
using ILog = log4net.ILog;
using Unity;
using Ixvetia.Globalisation;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard;
using Ixvetia.Standalone.Component.CreateProjectWizard;
using Ixvetia.Standalone.Component.Portal;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.UmdbSettings;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Standalone.Shell.Model;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.Standalone.Shell.Services;
using Ixvetia.UmDb;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone.Shell
{
    /// <summary>
    /// Conducts the window's ProjectViewModel as its one active item. It handles both the plain
    /// Events.Event messages and the string-carrying Event&lt;string&gt; open requests from the
    /// event aggregator, and it subscribes itself to that aggregator in the constructor.
    /// </summary>
    public class ShellViewModel : Conductor<Screen>.Collection.OneActive, IShellViewModel, IPropertyChangedLamda, IHandle<Events.Event>, IHandle<Shared.Event.Event<string>>
    {
        /// <summary>
        /// Tab indexes of the application menu. They are the values passed to
        /// SelecteMenuItemIndex: 2 open, 5 activation, 8 portals, 9 profile wizard, 10 settings, 11
        /// notifications. NEW and OPEN share index 2.
        /// </summary>
        private const int APPLICATION_MENU_INDEX_PROJECT_ACTIVATION_DEACTIVATION = 5;
        private const int APPLICATION_MENU_INDEX_NOTIFICATIONS = 11;
        private const int APPLICATION_MENU_INDEX_NEW = 2;
        private const int APPLICATION_MENU_INDEX_OPEN = 2;
        private const int NAVIGATION_TO_CREATE_APPLICATION_PROFILE_WIZARD = 9;
        private const int APPLICATION_MENU_INDEX_SETTINGS = 10;
        private const int APPLICATION_MENU_INDEX_PORTALS = 8;
        /// <summary>
        /// Tab 0 of the application menu is selected while a schema load is running. When the load
        /// completes, the menu moves on to the Open or the Settings tab.
        /// </summary>
        private const int APPLICATION_MENU_LOADING = 0;
        /// <summary>
        /// These window IDs are negative, so they can never equal an ID taken from
        /// _WindowIdCounter, which starts at 0 and only grows.
        /// </summary>
        public const int WINDOW_ID_APPLICATION_CONFIG = -1;
        public const int WINDOW_ID_ESRI_PROXY_CONFIG = -2;
        public const int WINDOW_ID_MOBILEPLUS_CONFIG = -3;
        public const int WINDOW_ID_PLANNING_INFORMATION_CONFIG = -4;

        private readonly ILog _Logger = new DefaultLoggerAdapter<ShellViewModel>();
        private static int _WindowIdCounter = 0; //This is true static. Only the first opened window will get the Id 0.
        // ReSharper disable once ConvertToConstant.Local
        private int _WindowId = _WindowIdCounter++;

        /// <summary>
        /// The timer is created with the instance and started in the constructor. Dispose stops it
        /// and drops it. Each tick rebuilds the open, active and inactive project lists.
        /// </summary>
        private DispatcherTimer _RefreshOpenedProjectsTimer = new DispatcherTimer();

        private readonly IEventAggregator _EventAggregator;
        private readonly ConfigurationProfile _ConfigurationProfile;
        /// <summary>
        /// This field holds the exact instance the constructor subscribed to. Dispose unsubscribes
        /// from this one, not from the injected NotificationService property, which may be a
        /// different object.
        /// </summary>
        private INotificationService _notificationService;

        private string _SchemaLoadingText = "";
        /// <summary>
        /// Set from a background task during schema loading to three successive localised texts, so
        /// the change notification is raised from that worker thread.
        /// </summary>
        public string SchemaLoadingText
        {
            get
            {
                return _SchemaLoadingText;
            }
            set
            {
                _SchemaLoadingText = value;
                NotifyOfPropertyChange(() => SchemaLoadingText);
            }
        }
        /// <summary>
        /// Starts true and is cleared after the first schema load finishes. Only that first load
        /// therefore ends on the Open tab; every later load that showed the loading tab ends on the
        /// Settings tab.
        /// </summary>
        private bool _IsSchemaLoadingWithoutChange = true;

        /// <summary>
        /// Read once when the type is initialised. UpdateDisplayName puts it before the profile,
        /// joined with a tilde.
        /// </summary>
        public static readonly string WindowTitlePostfix = Configuration.IXVETIAText;

        public int WindowId { get { return _WindowId; } }

        public bool IsInDebugMode { get { return _ConfigurationProfile.IsDebugMode; } }
        /// <summary>
        /// True only in debug mode while no schema load is running. The IsSchemaLoading setter
        /// re-notifies it, so the view follows loads starting and ending.
        /// </summary>
        public bool IsInDebugModeSchemaLoaded { get { return IsInDebugMode && !IsSchemaLoading; } }

        /// <summary>
        /// OpenedProject here goes through the lazy getter, so merely reading HasChanges can create
        /// the empty project container.
        /// </summary>
        public bool HasChanges { get { return OpenedProject != null && OpenedProject.HasChanges; } }

        /// <summary>
        /// Builds the window title from left to right: an optional common-ground prefix, the
        /// project part, then the postfix. Example: DisplayName Roads, DisplayVersion 3 and unsaved
        /// changes give "Roads@3* - " followed by WindowTitlePostfix, " ~ " and the profile's
        /// string form.
        /// </summary>
        public void UpdateDisplayName()
        {
            string postfix = string.Format("{0} ~ {1}", WindowTitlePostfix, _ConfigurationProfile);

            // A project counts as in use once it has a file name or has the application or proxy
            // configuration open. Otherwise the title is only the postfix. OpenedProject is
            // dereferenced directly here, so this depends on the lazy getter having produced a
            // container.
            bool isInUse = !string.IsNullOrEmpty(OpenedProject.FileName) || OpenedProject.IsApplicationConfigOrEsriResourceProxyConfigOpen;

            var filename = "";
            var groundProjects = "";
            if (isInUse)
            {
                filename = OpenedProject.DisplayName + "@" + OpenedProject.DisplayVersion + (HasChanges ? "*" : "") + " - ";
            }

            // In common-ground mode the file name is replaced by the file names of every opened
            // common-ground project, joined with underscores. Example: a.xml and b.xml at version
            // 3 without changes give the localised prefix, then "a_b@3 - ", then the postfix.
            if (OpenedProject?.IsEditAllCommonGroundElementsProject ?? false)
            {
                groundProjects = Globalisation.Helper.GlobalisationHelper.LocaliseString("TITLE_MORE_PROJECTS") + " - ";
                filename = "";
                foreach (var path in ShellManagerService.CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService
                    .OpenedProjects.Select(p => p.AbsolutePath))
                {
                    if (filename.Length > 0)
                    {
                        filename += "_";
                    }
                    filename += System.IO.Path.GetFileNameWithoutExtension(path);
                }
                filename += "@" + OpenedProject.DisplayVersion + (HasChanges ? "*" : "") + " - ";
            }

            DisplayName = groundProjects + filename + postfix;
        }

        /// <summary>
        /// Unity fills the properties marked [Dependency] after construction, so they are still
        /// null inside the constructor. The constructor assigns ShellManagerService itself for that
        /// reason.
        /// </summary>
        [Dependency]
        public IFileDialogsService FileDialogsService { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public SettingsActionService UmdbSettingsActionService { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public ShellManagerService ShellManagerService { get; set; }

        /// <summary>
        /// This property has no [Dependency] attribute; it is set only by the constructor, from its
        /// umService argument.
        /// </summary>
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public CreateProjectWizard CreateProjectWizard { get; set; }
        [Dependency]
        public CreateApplicationProfileWizard CreateApplicationProfileWizard { get; set; }

        [Dependency]
        public PortalManagementViewModel PortalManagementViewModel { get; set; }

        [Dependency]
        public IxvetiaBootstrapperCaliburn IxvetiaBootstrapperCaliburn { get; set; }

        [Dependency]
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; set; }

        [Dependency]
        public IBribeRoService WebOfficeService { get; set; }

        [Dependency]
        public PortalsManagerService PortalsManagerService { get; set; }

        [Dependency]
        public IXmlElementHistoryService HistoryService { get; set; }

        /// <summary>
        /// These three lists feed the Open and activation menus. The Refresh methods rebuild them
        /// in place on the UI thread, so bindings keep the same collection instances.
        /// </summary>
        public ObservableCollection<ProjectItem> ProjectsToOpen { get; } = new ObservableCollection<ProjectItem>();
        public ObservableCollection<ProjectItem> ActiveProjects { get; } = new ObservableCollection<ProjectItem>();
        public ObservableCollection<ProjectItem> InactiveProjects { get; } = new ObservableCollection<ProjectItem>();

        private string _SelectedProjectToOpenFilterText = "";

        public UmdbSettingsViewModel _UmdbSettingsViewModel;
        /// <summary>
        /// Each assignment attaches a new UmdbSettingsService bound to this shell as the model.
        /// Assigning null throws, because the setter dereferences the value.
        /// </summary>
        public UmdbSettingsViewModel UmdbSettingsViewModel
        {
            get { return _UmdbSettingsViewModel; }
            set
            {
                _UmdbSettingsViewModel = value;
                _UmdbSettingsViewModel.Model = new UmdbSettingsService(this);
                NotifyOfPropertyChange(() => UmdbSettingsViewModel);
            }
        }

        [Dependency]
        public IFileSystem FileSystem { get; set; }

        public bool _IsEditAllCommonGroundElementsProject = false;
        /// <summary>
        /// Set true by SetUpCommonGroundProjects and set false when a selection change leaves
        /// common-ground mode. IsCanSaveAs depends on this flag, so it is notified as well.
        /// </summary>
        public bool IsEditAllCommonGroundElementsProject
        {
            get { return _IsEditAllCommonGroundElementsProject; }
            set
            {
                _IsEditAllCommonGroundElementsProject = value;
                NotifyOfPropertyChange(() => IsEditAllCommonGroundElementsProject);
                NotifyOfPropertyChange(() => IsCanSaveAs);
            }
        }

        public UnityContainer Container { get; set; }

        private ProjectViewModel _OpenedProject;

        /// <summary>
        /// Reading this property while the field is null asks ShellManagerService for a new, empty
        /// project container for this window ID. The new container is activated as the conductor's
        /// item, both wizards are wired to it, and the changed project list is announced. So after
        /// ProjectCloseClicked or Dispose assign null, the next read builds a fresh container
        /// instead of returning null.
        /// </summary>
        public ProjectViewModel OpenedProject
        {
            get
            {
                //Do not remove the ShellManagerService != null check because otherwise the project will be opend as soon as OpenedProject is used the first time.
                if (_OpenedProject == null && ShellManagerService != null)
                {
                    _OpenedProject = ShellManagerService.LoadNewProject(this, _WindowId);
                    ActivateItemAsync(_OpenedProject);
                    // Hands the project wizard the project's services and this window's
                    // OpenProject method as its opening callback.
                    CreateProjectWizard?.Initialise(_OpenedProject?.ProjectService, ShellManagerService, EsriConnectorProjectConnectionManager, _OpenedProject?.WebOfficeService, PortalsManagerService, OpenProject);
                    CreateApplicationProfileWizard?.Initialise(this, _OpenedProject);
                    DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.ProjectItemListChanged));
                }
                return _OpenedProject;
            }
            // Assigning loads nothing. It activates the given item (null deactivates the current
            // one), re-initialises the wizards with the new project's services, and publishes
            // AssistantListViewUpdate so that the settings bindings refresh.
            set
            {
                _OpenedProject = value;
                ActivateItemAsync(value);
                CreateProjectWizard?.Initialise(_OpenedProject?.ProjectService, ShellManagerService, EsriConnectorProjectConnectionManager, _OpenedProject?.WebOfficeService, PortalsManagerService, OpenProject);
                CreateApplicationProfileWizard?.Initialise(this, _OpenedProject);

                NotifyOfPropertyChange(() => OpenedProject);
                NotifyOfPropertyChange(() => IsOpenProjectApplicationMenuEnabled);

                DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.AssistantListViewUpdate));
            }
        }

        /// <summary>
        /// The Open menu becomes usable only once a project container exists and the project
        /// directory has passed validation in the ApplicationSettingsWOProjectPath getter.
        /// </summary>
        public bool IsOpenProjectApplicationMenuEnabled
        {
            get { return OpenedProject != null && IsApplicationSettingsWOProjectPathValid; }
        }

        /// <summary>
        /// True when there are unsaved changes, or when a project is loaded and the directory is
        /// valid. IsCanSaveAs adds one more condition: it also excludes common-ground mode.
        /// </summary>
        public bool IsProjectUsed { get { return OpenedProject != null && (HasChanges || (OpenedProject.IsProjectLoaded && IsApplicationSettingsWOProjectPathValid)); } }

        public bool IsCanSaveAs { get { return IsProjectUsed && !IsEditAllCommonGroundElementsProject; } }

        private bool _IsApplicationSettingsWOProjectPathValid = false;
        /// <summary>
        /// The ApplicationSettingsWOProjectPath getter writes false at the start of each validating
        /// read, and true once UpdateXsdFile reports success. IsApplicationMenuOpened keeps the
        /// menu forced open while this is false.
        /// </summary>
        public bool IsApplicationSettingsWOProjectPathValid
        {
            get { return _IsApplicationSettingsWOProjectPathValid; }
            set
            {
                _IsApplicationSettingsWOProjectPathValid = value;
                NotifyOfPropertyChange(() => IsApplicationSettingsWOProjectPathValid);
                NotifyOfPropertyChange(() => IsOpenProjectApplicationMenuEnabled);
            }
        }

        /// <summary>
        /// Remembers which directory the last validating read saw. Null means it was never tested;
        /// an empty string means it was tested with no directory configured. Comparing it with the
        /// profile's directory decides whether warnings and the loading animation appear again.
        /// </summary>
        private string _ApplicationSettingsWOProjectPathLastTest;

        public string NoValidErrorMessage { get { return Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_PROJECT_DIRECTORY_NO_XSD_CONFIG"); } }
        /// <summary>
        /// The tooltip puts the project-configuration schema constant into the localised text.
        /// </summary>
        public string NoValidErrorMessageTooltip { get { return string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_PROJECT_DIRECTORY_NO_XSD_CONFIG_TOOLTIP"), BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION); } }

        public string XsdVersionNumber { get { return ShellManagerService.XsdVersionNumber; } }

        public bool IsSchema10402OrNewer { get { return ShellManagerService.IsSchema10402OrNewer; } }
        public bool IsSchema105OrNewer { get { return ShellManagerService.IsSchema105OrNewer; } }

        public bool IsPortalActive { get { return PortalsManagerService?.ActivePortal != null; } }

        /// <summary>
        /// Requires a real project, not the empty container, whose loaded configuration has the
        /// type WOProject. IsProjectAvailable below is the same chain without the type test.
        /// </summary>
        public bool IsBralemexProjectConfiguration
        {
            get { return OpenedProject != null && !OpenedProject.IsEmptyProjectContainer && OpenedProject.LoadingTreeview != null && OpenedProject.LoadingTreeview.ProjectConfig != null && OpenedProject.LoadingTreeview.ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.WOProject; }
        }

        public bool IsProjectAvailable
        {
            get { return OpenedProject != null && !OpenedProject.IsEmptyProjectContainer && OpenedProject.LoadingTreeview != null && OpenedProject.LoadingTreeview.ProjectConfig != null; }
        }

        public bool IsProjectAvailableAndHasChanges
        {
            get { return IsProjectAvailable && HasChanges; }
        }

        public bool IsProjectAvailableAndIsPortalActive
        {
            get { return IsProjectAvailable && IsPortalActive; }
        }

        /// <summary>
        /// Re-initialises the wizards from the field, not through the lazy getter, so loading the
        /// view does not by itself create a project container. _OpenedProject may still be null
        /// here.
        /// </summary>
        public void ShellViewLoaded()
        {
            CreateProjectWizard?.Initialise(_OpenedProject?.ProjectService, ShellManagerService, EsriConnectorProjectConnectionManager, _OpenedProject?.WebOfficeService, PortalsManagerService, OpenProject);
            CreateApplicationProfileWizard?.Initialise(this, _OpenedProject);
        }

        private bool _IsSchemaLoading = false;
        /// <summary>
        /// Set both from background tasks and from UI-thread callbacks in the project-directory
        /// getter. The setter also refreshes IsInDebugModeSchemaLoaded.
        /// </summary>
        public bool IsSchemaLoading
        {
            get { return _IsSchemaLoading; }
            set
            {
                _IsSchemaLoading = value;
                NotifyOfPropertyChange(() => IsSchemaLoading);
                NotifyOfPropertyChange(() => IsInDebugModeSchemaLoaded);
            }
        }

        /// <summary>
        /// Replaced by a new semaphore, with count 0 and maximum 1, at the start of each validating
        /// read of ApplicationSettingsWOProjectPath. The outcome branches of that read release it
        /// when validation is done or has failed.
        /// </summary>
        private SemaphoreSlim ApplicationSettingsWOProjectPathLoaded;
        /// <summary>
        /// Blocks the caller until the current validation round releases the semaphore, or for at
        /// most max milliseconds (60000 ms, that is 60 s, by default). Returns false when no
        /// validation has started yet, since the field is still null, or when the wait times out. A
        /// later read of the path swaps in a new semaphore, so a waiter keeps whichever one existed
        /// at the time of its call.
        /// </summary>
        public bool ApplicationSettingsWOProjectPathLoadedWait(int max = 60000)
        {
            return ApplicationSettingsWOProjectPathLoaded != null && ApplicationSettingsWOProjectPathLoaded.Wait(max);
        }

        public string ApplicationSettingsWOProjectPath
        {
            // Strips trailing backslashes, so "C:\Projects\\" becomes "C:\Projects". The path then
            // goes to ChangeProjectDirectory, which ignores a missing directory and stores the
            // path only after the opened project agrees to close.
            set
            {
                while (value.EndsWith("\\"))
                {
                    value = value.TrimEnd('\\');
                }
                ChangeProjectDirectory(value);
                NotifyOfPropertyChange(() => ApplicationSettingsWOProjectPath);
            }
            // Reading this property does real work. Except after close and on the first read with
            // no directory configured, each read recreates the semaphore, marks the directory
            // invalid and calls ShellManagerService.UpdateXsdFile. Notifications and the loading
            // tab appear only when the configured directory differs from
            // _ApplicationSettingsWOProjectPathLastTest. Apart from the null after close, the
            // returned value comes from ShellManagerService.WOProjectPath, not from the profile.
            get
            {
                if (_isClosed)
                {
                    return null;
                }
                try
                {
                    // The version is captured before UpdateXsdFile runs, so the success callback
                    // can compare the old version with the new one.
                    var oldVersion = XsdVersionNumber;
                    ApplicationSettingsWOProjectPathLoaded = new SemaphoreSlim(0, 1);
                    IsApplicationSettingsWOProjectPathValid = false;

                    // No directory is configured and none was ever tested. The code warns, unless
                    // the profile wizard is showing because no profile existed at load, expands
                    // the project settings and clears the first-load flag. It records "" as
                    // tested, so the next read skips this branch and goes on to UpdateXsdFile.
                    if (string.IsNullOrEmpty(_ConfigurationProfile.WOProjectPath) &&
                        _ApplicationSettingsWOProjectPathLastTest == null)
                    {
                        if (!CreateApplicationProfileWizard
                            .IsWizardShownAndNoProfileHaveBeenExistingWhenLoading)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NO_XSD_CONFIG_EMPTY"), BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION));
                        }

                        IsProjectSettingsExpanded = true;
                        _ApplicationSettingsWOProjectPathLastTest = "";
                        ApplicationSettingsWOProjectPathLoaded.Release();
                        _IsSchemaLoadingWithoutChange = false;
                        return ShellManagerService.WOProjectPath;
                    }

                    // True only for a configured directory that has not been tested yet. Example:
                    // last tested C:\A with the profile now at C:\B gives true; a repeat read
                    // after C:\B was recorded gives false, and validation then runs silently.
                    var wasSchemaLoading = !string.IsNullOrEmpty(_ConfigurationProfile.WOProjectPath) &&
                        (_ApplicationSettingsWOProjectPathLastTest == null || !_ApplicationSettingsWOProjectPathLastTest.Equals(_ConfigurationProfile.WOProjectPath));
                    if (wasSchemaLoading)
                    {
                        // The outer task switches the menu to the loading tab. The inner task
                        // cycles the loading text at 0 s, 2.8 s and 5.0 s, however long validation
                        // takes.
                        Task.Run(() =>
                        {
                            IsSchemaLoading = true;
                            SelecteMenuItemIndex = APPLICATION_MENU_LOADING;

                            Task.Run(() =>
                            {
                                SchemaLoadingText = Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_MENU_XSD_LOADING_RESULT1");
                                Thread.Sleep(2800);
                                SchemaLoadingText = Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_MENU_XSD_LOADING_RESULT2");
                                Thread.Sleep(2200);
                                SchemaLoadingText = Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_MENU_XSD_LOADING_RESULT3");
                            });
                        });
                    }


                    // UpdateXsdFile gets a failure callback taking one argument and a success
                    // callback. A false return value is handled below as a third outcome.
                    if (!ShellManagerService.UpdateXsdFile(exception =>
                    {
                        // The warning and the expanded settings appear only when this directory
                        // was not the last one tested, so repeated reads of a bad directory stay
                        // quiet.
                        if (_ApplicationSettingsWOProjectPathLastTest == null || !_ApplicationSettingsWOProjectPathLastTest.Equals(_ConfigurationProfile.WOProjectPath))
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NO_XSD_CONFIG"), _ConfigurationProfile.WOProjectPath, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION));
                            IsProjectSettingsExpanded = true;
                        }
                        IsApplicationSettingsWOProjectPathValid = false;
                        // Recording the failed directory here makes later reads treat it as
                        // already tested.
                        _ApplicationSettingsWOProjectPathLastTest = _ConfigurationProfile.WOProjectPath;
                        IsSchemaLoading = false;
                        // Back on the UI thread, the menu leaves the loading tab only if this read
                        // opened it: the first load goes to Open, later loads go to Settings.
                        Execute.BeginOnUIThread(() =>
                        {
                            IsSchemaLoading = false;
                            if (wasSchemaLoading)
                            {
                                SelecteMenuItemIndex = _IsSchemaLoadingWithoutChange ? APPLICATION_MENU_INDEX_OPEN : APPLICATION_MENU_INDEX_SETTINGS;
                            }
                            _IsSchemaLoadingWithoutChange = false;
                        });
                        ApplicationSettingsWOProjectPathLoaded.Release();
                    }, () =>
                    {
                        // Success path: the detected version is stored in the profile and the
                        // directory is marked valid. The schema-dependent bindings are refreshed
                        // afterwards.
                        ConfigurationProfile.XsdVersionNumber = XsdVersionNumber;
                        IsApplicationSettingsWOProjectPathValid = true;
                        // The XsdVersionNumber notification runs on a worker thread. The remaining
                        // notifications and the tab switch are posted back to the UI thread.
                        Task.Run(() =>
                        {
                            NotifyOfPropertyChange(() => XsdVersionNumber);
                            Execute.BeginOnUIThread(() =>
                            {
                                NotifyOfPropertyChange(() => IsBralemexProjectConfiguration);
                                NotifyOfPropertyChange(() => IsProjectAvailable);
                                NotifyOfPropertyChange(() => IsProjectAvailableAndIsPortalActive);
                                NotifyOfPropertyChange(() => IsProjectAvailableAndHasChanges);
                                NotifyOfPropertyChange(() => HasChanges);
                                NotifyOfPropertyChange(() => IsSchema10402OrNewer);
                                NotifyOfPropertyChange(() => IsSchema105OrNewer);
                                IsSchemaLoading = false;
                                if (wasSchemaLoading)
                                {
                                    SelecteMenuItemIndex = _IsSchemaLoadingWithoutChange ? APPLICATION_MENU_INDEX_OPEN : APPLICATION_MENU_INDEX_SETTINGS;
                                }
                                _IsSchemaLoadingWithoutChange = false;

                                // Runs only for the schema flagged as master. Attribute-reference
                                // and attribute-type warnings are collected, duplicates are
                                // dropped, and each warning is posted separately from a background
                                // task. Elements without a RowID are then listed joined by ", ",
                                // for example "A, B".
                                if (ShellManagerService.IsSchemaMaster)
                                {
                                    ShellManagerService?.ProjectConfigurationDatabase?.XsdModelBase?.AddAttributeRefsWithoutReferenceWarnings();
                                    ShellManagerService?.ProjectConfigurationDatabase?.XsdModelBase?.AddAttributeWithoutTypeWarnings();
                                    var warnings = ShellManagerService?.ProjectConfigurationDatabase?.XsdModelBase?.SchemaWarnings?.Distinct().ToList();
                                    Task.Run(() =>
                                    {
                                        warnings?.ForEach(w =>
                                        {
                                            NotificationService.ShowNotificationByMessage(NotificationType.Warning,
                                                string.Format(
                                                    "Schema validation error: {0} (This error is only shown in XSD version 'MASTER')",
                                                    w));
                                        });
                                    });

                                    var missingRowIdString = string.Join(", ", ShellManagerService?.ProjectConfigurationDatabase?.GetMissingRowIdElements());
                                    // An empty join result, meaning no element lacks a RowID,
                                    // suppresses the message.
                                    if (!string.IsNullOrEmpty(missingRowIdString))
                                    {
                                        NotificationService.ShowNotificationByMessage(NotificationType.Warning,
                                                string.Format(
                                                    "Schema validation error: The following elements have no RowID (needed for old author): {0} (This error is only shown in XSD version 'MASTER')",
                                                    missingRowIdString));
                                    }
                                }
                            });
                        });
                        // The license level is refreshed, with errors shown, before the semaphore
                        // is released, so a waiter resumes only after the license refresh.
                        RefreshLicenseLevel();
                        ApplicationSettingsWOProjectPathLoaded.Release();

                        // A version change is reported only when the old version was known. With
                        // an old value of VERSION_UNKNOWN_STRING nothing is shown; with a known
                        // old version that differs from the new XsdVersionNumber, the message
                        // names both.
                        if (!oldVersion.Equals(BralemexSchemaConstants.VERSION_UNKNOWN_STRING) && !oldVersion.Equals(XsdVersionNumber))
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Info,
                            string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_OLD_XSD_CONFIG"), oldVersion, XsdVersionNumber));
                        }
                    }))
                    {
                        // UpdateXsdFile returned false. The same once-per-directory warning as in
                        // the failure callback is shown, waiters are released, and the loading
                        // state is cleared on the UI thread. The directory stays marked invalid.
                        if (_ApplicationSettingsWOProjectPathLastTest == null || !_ApplicationSettingsWOProjectPathLastTest.Equals(_ConfigurationProfile.WOProjectPath))
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NO_XSD_CONFIG"), _ConfigurationProfile.WOProjectPath, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION));
                            IsProjectSettingsExpanded = true;
                        }
                        ApplicationSettingsWOProjectPathLoaded.Release();
                        Execute.BeginOnUIThread(() =>
                        {
                            IsSchemaLoading = false;
                        });
                    }
                    else
                    {
                        // A true return from UpdateXsdFile marks the directory valid here as well.
                        IsApplicationSettingsWOProjectPathValid = true;
                    }

                    // For a directory not tested before, the code also checks the application
                    // schema and the application configuration that ShellManagerService looks for.
                    // The messages name the parent directory of the project directory.
                    if (_ApplicationSettingsWOProjectPathLastTest == null || !_ApplicationSettingsWOProjectPathLastTest.Equals(_ConfigurationProfile.WOProjectPath))
                    {
                        if (!ShellManagerService.IsApplicationSchemaExisting())
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NO_XSD_CONFIG"), Directory.GetParent(_ConfigurationProfile.WOProjectPath)?.FullName, BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION));
                        }

                        if (!ShellManagerService.IsApplicationConfigExisting())
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NO_XML_CONFIG"), Directory.GetParent(_ConfigurationProfile.WOProjectPath)?.FullName, ConfigurationProfile.WOApplicationConfigurationFileName));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception in this read is shown as a warning, releases the waiters and
                    // clears the loading state. The directory is still recorded as tested below.
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"Exception ApplicationSettingsWOProjectPath: {e.Message}");
                    ApplicationSettingsWOProjectPathLoaded.Release();
                    Execute.BeginOnUIThread(() =>
                    {
                        IsSchemaLoading = false;
                    });
                }
                // Recording the directory here, after all checks, keeps the next read with the
                // same directory from repeating the warnings and the loading animation.
                _ApplicationSettingsWOProjectPathLastTest = _ConfigurationProfile.WOProjectPath;
                return ShellManagerService.WOProjectPath;
            }
        }

        public bool IsProjectSaveAsSet
        {
            // True when either a typed new name or a selected existing project is set. Typing a
            // non-empty name clears the selection, but choosing a selection leaves the typed name
            // as it is.
            get { return !string.IsNullOrEmpty(ProjectToSaveAs) || !string.IsNullOrEmpty(SelectedProjectToSaveAs); }
        }

        public string ProjectNameToSaveAs { get; set; }

        private string _ProjectToSaveAs;
        public string ProjectToSaveAs
        {
            get { return _ProjectToSaveAs; }
            set
            {
                _ProjectToSaveAs = value;
                if (!string.IsNullOrEmpty(_ProjectToSaveAs))
                {
                    SelectedProjectToSaveAs = null;
                }
                NotifyOfPropertyChange(() => ProjectToSaveAs);
                NotifyOfPropertyChange(() => IsProjectSaveAsSet);
            }
        }

        private string _SelectedProjectToSaveAs;
        public string SelectedProjectToSaveAs
        {
            get { return _SelectedProjectToSaveAs; }
            set
            {
                _SelectedProjectToSaveAs = value;
                NotifyOfPropertyChange(() => SelectedProjectToSaveAs);
                NotifyOfPropertyChange(() => ProjectToSaveAs);
                NotifyOfPropertyChange(() => IsProjectSaveAsSet);
            }
        }

        /// <summary>
        /// Each read asks ShellManagerService again. RefreshOpenedProjects and the event handlers
        /// raise change notifications so that the view reads these lists anew.
        /// </summary>
        public List<string> ProjectsToSave { get { return ShellManagerService.GetProjectsToSave(); } }

        public List<string> ProjectsOpened { get { return ShellManagerService.GetProjectsToOpen(false); } }

        /// <summary>
        /// Keeps only openable projects that are among the first eight recent entries, and orders
        /// them by their position in the recent list. Example: recent [C, A, B, ...] and openable
        /// [A, B, C, D] give [C, A, B], and D is dropped if it is not among the first eight. The
        /// recent list is fetched again for every element.
        /// </summary>
        public List<string> RecentProjectsToOpen { get { return ShellManagerService.GetProjectsToOpen(true).Where(p => ConfigurationProfile.GetRecentProjects().Take(8).Contains(p)).OrderBy(p => ConfigurationProfile.GetRecentProjects().IndexOf(p)).ToList(); } }

        public string SelectedProjectToOpenFilterText
        {
            get { return _SelectedProjectToOpenFilterText; }
            // Refiltering goes through RefreshOpenedProjects, which keeps the old selection
            // wherever paths still match. The loop then only finds out whether any item is still
            // selected, because each selected item matches itself in the same list. Afterwards
            // every item is unselected, and the first item is selected only when none had been.
            set
            {
                _SelectedProjectToOpenFilterText = value;
                NotifyOfPropertyChange(() => ProjectsToOpen);
                RefreshOpenedProjects();
                NotifyOfPropertyChange(() => SelectedProjectToOpenFilterText);
                bool allItemsAreUnselected = true;
                foreach (ProjectItem selectedProjectItem in ProjectsToOpen.Where(p => p.IsSelected))
                {
                    if (ProjectsToOpen.Any(ProjectItem => string.Equals(selectedProjectItem.ProjectPath, ProjectItem.ProjectPath)))
                    {
                        allItemsAreUnselected = false;
                        break;
                    }
                }
                ProjectsToOpen.ToList().ForEach(p => p.IsSelected = false);

                if (allItemsAreUnselected && ProjectsToOpen.FirstOrDefault() != null)
                {
                    ProjectsToOpen.FirstOrDefault().IsSelected = true;
                }
                UpdateIsSelectedProperties();
            }
        }
        /// <summary>
        /// Multi-selection needs the feature flag and no common-ground projects currently open.
        /// UpdateIsSelectedProperties makes the view read this again after each selection change.
        /// </summary>
        public bool IsCanSelectMultiProjects => FeatureFlags.IsOpenMultiProjectEnabled0046969
            && CollectionHelper.IsEmpty(ShellManagerService.CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService
                    .OpenedProjects); //test that there are no commonly opend projects
        public bool IsCanOpenMultiProjects
        {
            get
            {
                // Single and multi opening exclude each other. With multi-selection allowed, two
                // selected items enable only the multi command; with it disallowed, two selected
                // items enable neither command. Exactly one selected item enables only the single
                // command, and zero enables neither.
                return IsCanSelectMultiProjects && ProjectsToOpen.Count(p => p.IsSelected) > 1;
            }
        }

        public bool IsCanOpenSingleProject
        {
            get
            {
                return !IsCanOpenMultiProjects && ProjectsToOpen.Count(p => p.IsSelected) == 1;
            }
        }

        /// <summary>
        /// Call this after any IsSelected change so that the open buttons evaluate their state
        /// again.
        /// </summary>
        public void UpdateIsSelectedProperties()
        {
            NotifyOfPropertyChange(() => IsCanOpenSingleProject);
            NotifyOfPropertyChange(() => IsCanOpenMultiProjects);
            NotifyOfPropertyChange(() => IsCanSelectMultiProjects);
        }

        public bool IsSelectedProjectToOpenFilterFocused
        {
            get;
            set;
        }
        /// <summary>
        /// Toggling through false makes the bound view see a change to true on every call, even
        /// when the flag was already true, so the filter box regains focus each time.
        /// </summary>
        public void FocusSelectedProjectToOpenFilter()
        {
            IsSelectedProjectToOpenFilterFocused = false;
            NotifyOfPropertyChange(() => IsSelectedProjectToOpenFilterFocused);
            IsSelectedProjectToOpenFilterFocused = true;
            NotifyOfPropertyChange(() => IsSelectedProjectToOpenFilterFocused);
        }

        public bool IsSelectedProjectActivationDeactivation
        {
            get;
            set;
        }
        /// <summary>
        /// Uses the same false-then-true toggle as the filter focus, so the activation view is
        /// focused again on every call.
        /// </summary>
        public void FocusProjectActivationDeactivation()
        {
            IsSelectedProjectActivationDeactivation = false;
            NotifyOfPropertyChange(() => IsSelectedProjectActivationDeactivation);
            IsSelectedProjectActivationDeactivation = true;
            NotifyOfPropertyChange(() => IsSelectedProjectActivationDeactivation);
        }

        public void CreateProjectClicked(RoutedEventArgs a)
        {
            // Starts the project wizard on a worker thread only when the menu item's content is a
            // Grid that the mouse is not over. Clicks while the pointer is over that grid do
            // nothing.
            if ((a.Source as ApplicationMenu2010Item)?.Content is Grid grid && !grid.IsMouseOver)
            {
                Task.Run(() =>
                {
                    CreateProjectWizard.Opened();
                });
            }
        }

        public void ProjectOpenClicked()
        {
            // Passing null refilters with no filter, so all openable projects appear. The filter
            // box is then focused.
            SelectedProjectToOpenFilterText = null;

            FocusSelectedProjectToOpenFilter();
        }

        public void ProjectActivationDeactivationClicked()
        {
            FocusProjectActivationDeactivation();

            new NavigationService().OpenProjectActivationDeactivation(EventAggregator, OpenedProject);
        }

        /// <summary>
        /// Returns the first free "name (n).ext" next to the original file, counting from 1.
        /// Example: for C:\P\Roads.xml with Roads (1).xml already present, it returns C:\P\Roads
        /// (2).xml.
        /// </summary>
        private string FindNextPossibleBackupPath(string originalFilePath)
        {
            bool found = false;
            int cnt = 1;
            string targetFileName = System.IO.Path.GetFileNameWithoutExtension(originalFilePath) + " (" + cnt.ToString() + ")" + System.IO.Path.GetExtension(originalFilePath);
            var possiblePath = System.IO.Path.GetDirectoryName(originalFilePath) + "\\" + targetFileName;
            if (!System.IO.File.Exists(possiblePath))
            {
                found = true;
                return possiblePath;
            }
            ++cnt;
            while (!found)
            {
                targetFileName = System.IO.Path.GetFileNameWithoutExtension(originalFilePath) + " (" + cnt.ToString() + ")" + System.IO.Path.GetExtension(originalFilePath);
                possiblePath = System.IO.Path.GetDirectoryName(originalFilePath) + "\\" + targetFileName;
                if (!System.IO.File.Exists(possiblePath))
                {
                    found = true;
                    return possiblePath;
                }
                ++cnt;
            }
            return null;
        }

        /// <summary>
        /// Moves one project file into targetPath. The return value means "stop the batch", not
        /// success. It is true after a read-only source warning or a cancelled overwrite question.
        /// It is false after a successful move, a failed move, or a rejected precondition.
        /// </summary>
        private bool MoveProject(ProjectItem sourceProject, string targetPath, bool couldCreateTarget = false)
        {
            // Rejected without any message: a null item, a missing source file, a project already
            // open in a window, or an empty target path.
            if (sourceProject == null || !System.IO.File.Exists(sourceProject.ProjectPath) ||
                sourceProject.IsProjectAlreadyOpened || string.IsNullOrEmpty(targetPath))
            {
                return false;
            }

            // An activation target must already exist. A deactivation target may be created,
            // because its caller passes couldCreateTarget as true.
            if (!couldCreateTarget && !System.IO.Directory.Exists(targetPath))
            {
                return false;
            }
            if (sourceProject?.ProjectPath?.CheckFileAccessIsReadonlyAlsoUncPaths() ?? false)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_ACTIVATE_DEACTIVATE_SOURCE_LOCKED_ERROR"), System.IO.Path.GetFileNameWithoutExtension(sourceProject.ProjectPath)));
                return true;
            }

            if (!System.IO.Directory.Exists(targetPath))
            {
                System.IO.Directory.CreateDirectory(targetPath);
            }

            // The target file keeps the source file name, and trailing backslashes of targetPath
            // are trimmed first. So both C:\Inactive\ and C:\Inactive give C:\Inactive\Roads.xml.
            var targetFile = targetPath.TrimEnd('\\') + "\\" + System.IO.Path.GetFileName(sourceProject.ProjectPath);

            bool? forceLockedElements = null;
            if (System.IO.File.Exists(targetFile))
            {
                // Yes keeps a backup of the existing target, No overwrites it, and Cancel (null)
                // stops the batch. The question names the destination as the inactive or the
                // active side, depending on couldCreateTarget.
                forceLockedElements = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNoCancel, string.Format(
                                             Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_ACTIVATE_DEACTIVATE_TARGET_EXISTS_QUESTION"),
                                             System.IO.Path.GetFileNameWithoutExtension(sourceProject.ProjectPath),
                                             couldCreateTarget ? Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_INACTIVE") : Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_ACTIVE")));
            }
            else
            {
                forceLockedElements = false;
            }
            if (!forceLockedElements.HasValue)
            {
                return true; //Cancel was clicked
            }

            // On Yes, the existing target is renamed to the next free "(n)" name before the source
            // is moved in. Any failure shows a warning and lets the batch continue.
            if (forceLockedElements.GetValueOrDefault())
            {
                //Keep a backup of the existing target file
                var backupPath = FindNextPossibleBackupPath(targetFile);
                try
                {
                    System.IO.File.Move(targetFile, backupPath);
                    System.IO.File.Delete(targetFile);
                    System.IO.File.Move(sourceProject.ProjectPath, targetFile);
                }
                catch
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_ACTIVATE_DEACTIVATE_COMMON_ERROR"), System.IO.Path.GetFileNameWithoutExtension(sourceProject.ProjectPath)));
                    return false;
                }
            }
            else
            {
                try
                {
                    try
                    {
                        System.IO.File.Delete(targetFile); //If the file is locked, this will throw an excpetion
                    }
                    catch
                    {
                        //do nothing, if the file could not been deleted, we try to move the old one
                    }
                    System.IO.File.Move(sourceProject.ProjectPath, targetFile); //If the file alraedy exists, this will throw an exception
                }
                catch
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_ACTIVATE_DEACTIVATE_COMMON_ERROR"), System.IO.Path.GetFileNameWithoutExtension(sourceProject.ProjectPath)));
                    return false;
                }
            }
            return false;
        }
        public void DeactivateProjects()
        {
            // Moves each selected active project into the inactive directory, creating that
            // directory when needed. Iteration runs over a copy of the selection and stops at the
            // first move that returns true. All three lists are refreshed afterwards, whether or
            // not anything moved.
            foreach (var selected in ActiveProjects.Where(p => p.IsSelected).ToList())
            {
                if (MoveProject(selected, ShellManagerService.WOInactiveProjectPath, true))
                {
                    break;
                }
            }
            RefreshOpenedProjects();
            RefreshActiveProjects();
            RefreshInactiveProjects();
        }

        public void ActivateProjects()
        {
            // Moves the selected inactive projects into the project directory, which must already
            // exist. Otherwise the flow is the same as in DeactivateProjects.
            foreach (var selected in InactiveProjects.Where(p => p.IsSelected).ToList())
            {
                if (MoveProject(selected, ShellManagerService.WOProjectPath))
                {
                    break;
                }
            }

            RefreshOpenedProjects();
            RefreshActiveProjects();
            RefreshInactiveProjects();
        }

        public ICommand OpenProjectCommand
        {
            // Each read returns a new command object. It is enabled while at least one project is
            // selected, and it runs OpenProject synchronously before returning a completed task.
            get
            {
                return new DelegatedCommand(
                 par => ProjectsToOpen?.Count(p => p.IsSelected) > 0,
                 par =>
                 {
                     OpenProject();
                     return Task.FromResult(0);
                 }
                 );
            }
        }

        public void OpenProject()
        {
            // A null path makes OpenProject use the first selected item, or the common-ground
            // marker when several are selected. Afterwards any DPI change is reported.
            OpenProject(null);
            DPIChanged();
        }

        public void OpenRecentProject(object a)
        {
            // The recent list holds path strings, so the selected item's string form is the path
            // to open. A click with nothing selected does nothing.
            if (a is System.Windows.Controls.ListBox listBox && listBox.SelectedItem != null)
            {
                OpenProject(listBox.SelectedItem.ToString());
                DPIChanged();
            }
        }

        public void ApplicationSettingsLoadProfile(object a)
        {
            // Copies the clicked profile name into the selection and then runs the normal profile
            // load, including its close prompt.
            if (a is System.Windows.Controls.ListBox listBox && listBox.SelectedItem != null)
            {
                SelectedConfigurationProfileName = listBox.SelectedItem.ToString();

                ApplicationSettingsLoadProfile();
            }
        }

        private bool _IsApplicationMenuOpened = true;
        public bool IsApplicationMenuOpened
        {
            get
            {
                // The getter stays true while the project directory is invalid, whatever value was
                // set, so the menu cannot be closed until validation succeeds. Setting true also
                // selects the Open tab.
                return _IsApplicationMenuOpened || !IsApplicationSettingsWOProjectPathValid;
            }
            set
            {
                _IsApplicationMenuOpened = value;
                NotifyOfPropertyChange(() => IsApplicationMenuOpened);
                NotifyOfPropertyChange(() => IsRibbonMenuMinimized);
                if (value) SelecteMenuItemIndex = APPLICATION_MENU_INDEX_OPEN;
            }
        }

        public bool _IsRibbonMenuEnabled = true; //Do not remove public
        public bool IsRibbonMenuEnabled
        {
            get { return _IsRibbonMenuEnabled; }
            set
            {
                _IsRibbonMenuEnabled = value;
                NotifyOfPropertyChange(() => IsRibbonMenuEnabled);
            }
        }

        private bool _IsRibbonMenuMinimized = false;
        public bool IsRibbonMenuMinimized
        {
            get
            {
                // Reads true whenever the application-menu flag is set, so the ribbon stays
                // minimised behind an open menu. The setter only stores its own flag and raises no
                // notification.
                return _IsApplicationMenuOpened || _IsRibbonMenuMinimized;
            }
            set
            {
                _IsRibbonMenuMinimized = value;
            }
        }


        public void ApplicationMenuClosed()
        {
            IsApplicationMenuOpened = false;

            // OpenedProject goes through the lazy getter, so it is null here only when
            // ShellManagerService is missing. In that case the menu opens again at once.
            if (OpenedProject == null)
            {
                IsApplicationMenuOpened = true;
            }
        }

        private double? _LastReportedDpiScaleFactor;
        /// <summary>
        /// Reports only changes. The first call always reports, because the nullable starts empty;
        /// later calls are skipped while the factor stays the same. Example: a factor of 1.25 shows
        /// "DPI changed to 125%" as a debug notification.
        /// </summary>
        public void DPIChanged()
        {
            var dpi = Configuration.CurrentDPIScaleFactor;
            if (_LastReportedDpiScaleFactor == dpi)
            {
                return;
            }

            _LastReportedDpiScaleFactor = dpi;
            NotificationService.ShowNotificationByMessage(NotificationType.Debug, $"DPI changed to {(dpi * 100)}%", false, ConfigurationProfile.IsDebugMode);
        }

        public void SetApplicationSettingsUMPassword(Shared.Control.PasswordChangedEventArgs e)
        {
            UmdbSettingsViewModel.Model.SetApplicationSettingsUMPassword(e);
        }

        private string _SelectedConfigurationProfileName;
        public string SelectedConfigurationProfileName
        {
            get { return _SelectedConfigurationProfileName; }
            set { _SelectedConfigurationProfileName = value; }
        }


        /// <summary>
        /// Opens the project at absolutePath or, when the path is null, the first selected item of
        /// the Open list. An empty container in this window receives the project directly.
        /// Otherwise a new window is created on the UI thread and set up there, and this window
        /// returns to its menu.
        /// </summary>
        public void OpenProject(string absolutePath, bool autoMapOnLoad = false, bool autoSaveAfterOpen = false, bool isOpenedByCommonProject = false)
        {
            var selectedProjectToOpenPath = ProjectsToOpen?.FirstOrDefault(p => p.IsSelected)?.ProjectPath;
            // When multi-selection is allowed and more than one item is selected, the
            // common-ground marker replaces even an explicit path argument.
            if (IsCanSelectMultiProjects && ProjectsToOpen.Count(p => p.IsSelected) > 1)
            {
                absolutePath = CommonGroundProjectConfiguration.COMMON_GROUND_PROJECT;
            }

            // Stored before any check, so AbsolutePath holds the requested path even when opening
            // is refused below.
            AbsolutePath = absolutePath;
            // An already open path is refused with an info message, unless this call or this
            // window was opened on behalf of a common-ground project.
            if (ShellManagerService.IsPathAlreayOpened(absolutePath) && !isOpenedByCommonProject && !IsOpenedByCommonProject)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("OPEN_PROJECT_ALREADY_OPENED"), Path.GetFileNameWithoutExtension(absolutePath)));
                return;
            }

            // Nothing to open: there is no path and no selection.
            if (string.IsNullOrEmpty(absolutePath) && string.IsNullOrEmpty(selectedProjectToOpenPath))
            {
                return;
            }

            // The busy state is set here and in the setup methods; this method only ever sets it
            // to true.
            DispatcherHelper.SetWindowBusyState(true);

            // The window's lazily created container is still empty, so the project loads here. If
            // the file is locked and the user does not choose to force it, the call ends before
            // loading.
            if (OpenedProject.IsEmptyProjectContainer)
            {
                if (FileLockHelper.IsProjectLockedAndForceDeniedByUser(MessageDialogService, absolutePath ?? selectedProjectToOpenPath, -1))
                {
                    return; //Show dialogue again, if the user has clicked OK instead Force.
                }

                // When the project is opened for a common-ground project, the entry of the
                // common-ground service's opened list with exactly this path is passed to
                // LoadProject; otherwise null is passed.
                var openingProject = isOpenedByCommonProject || IsOpenedByCommonProject
                    ? ShellManagerService.CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService.OpenedProjects.FirstOrDefault(c => string.Equals(c.AbsolutePath, absolutePath))
                    : null;
                OpenedProject.LoadProject(absolutePath ?? selectedProjectToOpenPath, autoMapOnLoad, autoSaveAfterOpen, openingProject);
                ShellManagerService.RegisterWindow(this);

                // The same multi-selection test as above decides between common-ground setup and
                // single-project setup for this window.
                if (IsCanSelectMultiProjects && ProjectsToOpen.Count(p => p.IsSelected) > 1)
                {
                    SetUpCommonGroundProjects(this);
                }
                else
                {
                    SetUpSingleProject(this);
                }
            }
            else
            {
                if (IsCanSelectMultiProjects && ProjectsToOpen.Count(p => p.IsSelected) > 1)
                {
                    // The new window is created and set up inside a UI-thread callback started
                    // from a worker task, so this call returns before that window exists.
                    Task.Run(() => DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
                    {
                        DispatcherHelper.SetWindowBusyState(true);

                        var newWindow = ShellManagerService.CreateNewWindow(absolutePath ?? selectedProjectToOpenPath, autoSaveAfterOpen, isOpenedByCommonProject);
                        SetUpCommonGroundProjects(newWindow);
                    }));
                }
                else
                {
                    Task.Run(() => DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
                    {
                        DispatcherHelper.SetWindowBusyState(true);

                        var newWindow = ShellManagerService.CreateNewWindow(absolutePath ?? selectedProjectToOpenPath, autoSaveAfterOpen, isOpenedByCommonProject);
                        SetUpSingleProject(newWindow);
                    }));
                }

                // A window opened for a common-ground project leaves the current window's menu
                // state unchanged.
                if (!isOpenedByCommonProject)
                {
                    IsApplicationMenuOpened = true;
                }
            }
            // The culture handler is called directly so that the title and the culture-bound texts
            // follow the new project.
            DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.AssistantListViewUpdate));
            OnGloblisationCultureChanged(null, null);
        }

        /// <summary>
        /// Turns the given window into a common-ground editor. It locks the window's ribbon and
        /// tree view, closes its menu, selects its edit tab, and hands ShellManagerService the
        /// paths selected in this window's Open list, which may not be the target window's own
        /// list. If that window's tree view is not loaded yet, the list reset waits for its
        /// project-loaded event.
        /// </summary>
        private void SetUpCommonGroundProjects(IShellViewModel window)
        {
            DispatcherHelper.SetWindowBusyState(true);
            AssistantFunctionService.LockRibbonBarAndTreeView(window?.EventAggregator, window?.OpenedProject?.ActiveItemProjectConfiguration);

            window.IsApplicationMenuOpened = false;
            window.IsEditProjectTabSelected = true;
            window.IsEditAllCommonGroundElementsProject = true;
            ShellManagerService.SetCommonGroundProjects(window?.EventAggregator, ProjectsToOpen?.Where(p => p.IsSelected)?.Select(p => p.ProjectPath)?.ToList());

            DispatcherHelper.SetWindowBusyState(true);
            if (window?.OpenedProject?.LoadingTreeview != null)
            {
                window?.OpenedProject?.LoadingTreeview?.EditAllCommonGroundProjectListViewModel?.Reset();
            }
            else if (window.OpenedProject != null)
            {
                window.OpenedProject.OnProjectLoaded += window.OnCommonGroundProjectLoaded;
            }
        }

        /// <summary>
        /// Closes the window's menu and selects its edit tab. A loaded tree shows the common edit
        /// ribbon group at once; otherwise OnProjectLoaded is attached, and that handler only
        /// detaches itself.
        /// </summary>
        private void SetUpSingleProject(IShellViewModel window)
        {
            window.IsApplicationMenuOpened = false;
            window.IsEditProjectTabSelected = true;
            if (window?.OpenedProject?.LoadingTreeview != null)
            {
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    AssistantFunctionService.RibbonEditMenuShow(window?.OpenedProject?.EventAggregator, window?.OpenedProject?.LoadingTreeview?.ProjectConfig, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL");
                });
            }
            else if (window.OpenedProject != null)
            {
                window.OpenedProject.OnProjectLoaded += window.OnProjectLoaded;
            }
        }

        /// <summary>
        /// Detaches itself, so it runs at most once per subscription.
        /// </summary>
        public void OnProjectLoaded()
        {
            OpenedProject.OnProjectLoaded -= OnProjectLoaded;
        }

        /// <summary>
        /// Resets the common-ground list once the tree exists, then detaches itself so that later
        /// loads do not reset the list again.
        /// </summary>
        public void OnCommonGroundProjectLoaded()
        {
            OpenedProject.LoadingTreeview?.EditAllCommonGroundProjectListViewModel?.Reset();
            OpenedProject.OnProjectLoaded -= OnCommonGroundProjectLoaded;
        }

        public void OpenProjectCustom()
        {
            // The dialog's start folder comes from the ApplicationSettingsWOProjectPath getter, so
            // opening this dialog also re-runs directory validation. A cancelled dialog returns
            // null and opens nothing.
            string absolutePath = FileDialogsService.OpenDialog(ApplicationSettingsWOProjectPath);
            if (absolutePath != null)
            {
                OpenProject(absolutePath);
            }
        }


        /// <summary>
        /// Set by OpenProject and by InitWithLoadProject. OnViewLoaded opens this path when it is
        /// not null.
        /// </summary>
        public string AbsolutePath { get; set; }

        #region Culture and Localisation

        /// <summary>
        /// Runs for every property change of GlobalisationSettings and directly after each
        /// OpenProject. It copies the culture name, for example "de-CH", into the profile, then
        /// refreshes the title and the texts that depend on language or text direction.
        /// </summary>
        private void OnGloblisationCultureChanged(object sender, PropertyChangedEventArgs e)
        {
            _ConfigurationProfile.Language = GlobalisationSettings.Instance.CurrentCulture.Name;

            NotifyOfPropertyChange(() => ApplicationSettingsLanguage);

            UpdateDisplayName();

            NotifyOfPropertyChange(() => FlowDirection);
            NotifyOfPropertyChange(() => NoValidErrorMessage);
            NotifyOfPropertyChange(() => ApplicationAboutWOURL);
            NotifyOfPropertyChange(() => ApplicationAboutURL);
        }

        public string ApplicationAboutSupports { get { return Configuration.IXVETIASupportsText; } }

        public string ApplicationAboutVersion { get { return Configuration.IXVETIAVersionTextLongVersion; } }

        public string ApplicationAboutWOURL
        {
            get
            {
                // Uses the first two letters of the profile language as the localisation key, so
                // "fr-FR" gives "fr". A language string shorter than two characters makes
                // Substring throw.
                var key = ConfigurationProfile.Language.Substring(0, 2);
                return Globalisation.Helper.GlobalisationHelper.LocaliseString("WEBSITE_JALSATIX_WEBOFFICE", key);
            }
        }

        public string ApplicationAboutURL
        {
            get { return _ConfigurationProfile.WebsiteUrl; }
        }

        public string ApplicationAboutSupportedArcGISVersionsUrl
        {
            get { return _ConfigurationProfile.WODocumentationPageServersideVersions; }
        }

        public List<string> ConfigurationProfileNames
        {
            get { return Configuration.ConfigurationProfiles; }
        }


        private string _ApplicationSettingsConfigurationProfileNameToSave;
        public string ApplicationSettingsConfigurationProfileNameToSave
        {
            // Falls back to the selected user-configuration name while nothing has been typed.
            // Typed names pass through ReplaceInvalidFileNameCharacters before they are stored, so
            // the getter returns the cleaned form.
            get
            {
                if (_ApplicationSettingsConfigurationProfileNameToSave == null) return Configuration.ApplicationUserConfiguration.SelectedUserConfigurationName;
                return _ApplicationSettingsConfigurationProfileNameToSave;
            }
            set
            {
                _ApplicationSettingsConfigurationProfileNameToSave = value;
                if (_ApplicationSettingsConfigurationProfileNameToSave != null)
                {
                    _ApplicationSettingsConfigurationProfileNameToSave = _ApplicationSettingsConfigurationProfileNameToSave.ReplaceInvalidFileNameCharacters();
                }
                NotifyOfPropertyChange(() => ApplicationSettingsConfigurationProfileNameToSave);
            }
        }

        /// <summary>
        /// Needs a selected profile name. The open project is first asked to close, passing true;
        /// only if it agrees is it deactivated and the profile applied with false. After that the
        /// user-management connection is rebuilt, and the WebOffice test runs without a busy cursor
        /// and without being awaited.
        /// </summary>
        public void ApplicationSettingsLoadProfile()
        {
            if (string.IsNullOrEmpty(SelectedConfigurationProfileName))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Warning, "APPLICATION_SETTINGS_LOADPROFILE_NOT_SELECTED");
                return;
            }

            OpenedProject.CanClose(result =>
            {
                if (result)
                {
                    //close project in order to avoid mixed configurations.
                    OpenedProject.ActivateItemAsync(null);

                    Configuration.SetConfigurationProfile(_ConfigurationProfile, SelectedConfigurationProfileName, false);

                    UmdbSettingsViewModel.Model.CreateUMDBConnection(false, true);
                    TestWebOfficeConnection(false);
                    ApplicationSettingsConfigurationProfileNameToSave = SelectedConfigurationProfileName;
                    NotifyOfPropertyChange(() => ApplicationSettingsConfigurationProfileNameToSave);

                    ApplicationSettingsChanged();

                    UpdateDisplayName();
                }
            }, true); //dont open until there are no changes
        }

        /// <summary>
        /// The dialog validates as the user types. The trimmed result is validated again, because
        /// trimming can change the name. An unchanged name (compared ordinally) or a cancelled
        /// dialog (null) skips renaming, but the settings bindings are refreshed in every case.
        /// </summary>
        public void ApplicationSettingsRenameProfile()
        {
            if (string.IsNullOrEmpty(SelectedConfigurationProfileName))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Warning, "APPLICATION_SETTINGS_LOADPROFILE_NOT_SELECTED");
                return;
            }

            string currentName = SelectedConfigurationProfileName;
            List<string> existingNames = Configuration.ConfigurationProfiles;

            string inputName = MessageDialogService.ShowDialogWithInput(
                                        string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_RENAME_MESSAGE"),
                                                      currentName),
                                        currentName,
                                        input => Configuration.ValidateConfigurationProfileNameForRename(input, currentName, existingNames));
            if (inputName != null)
            {
                inputName = inputName.Trim();
                string validationError = Configuration.ValidateConfigurationProfileNameForRename(inputName, currentName, existingNames);
                if (!inputName.Equals(currentName, StringComparison.Ordinal))
                {
                    if (validationError != null)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, validationError);
                    }
                    else
                    {
                        try
                        {
                            Configuration.RenameConfigurationProfile(SelectedConfigurationProfileName, inputName);
                        }
                        catch (Exception e)
                        {
                            NotificationService.ShowNotificationByMessage(
                                NotificationType.Warning,
                                string.Format(
                                    Globalisation.Helper.GlobalisationHelper.LocaliseString(
                                        "APPLICATION_SETTINGS_LOADPROFILE_RENAME_FAILED_EXCEPTION"),
                                    e.Message));
                        }
                    }
                }
            }
            ApplicationSettingsChanged();
        }

        /// <summary>
        /// Only an explicit No cancels; a null dialog result goes ahead with the deletion. The
        /// selected name is not changed by deleting, so the extra info message appears when the
        /// deleted profile was the default one.
        /// </summary>
        public void ApplicationSettingsDeleteProfile()
        {
            if (string.IsNullOrEmpty(SelectedConfigurationProfileName))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Warning, "APPLICATION_SETTINGS_LOADPROFILE_NOT_SELECTED");
                return;
            }

            bool? yes = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_DELETE_QUESTION"), SelectedConfigurationProfileName));

            if (yes == false) return;

            try
            {
                Configuration.DeleteConfigurationProfile(SelectedConfigurationProfileName);
                _Logger.Info($"Profile {SelectedConfigurationProfileName} deleted.");
                ApplicationSettingsChanged();

                if (string.IsNullOrEmpty(SelectedConfigurationProfileName) ||
                    SelectedConfigurationProfileName.Equals(Configuration.DefaultProfileName))
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Info,
                        "APPLICATION_SETTINGS_LOADPROFILE_DELETE_DEFAULT_MESSAGE");
                }
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByMessage(
                    NotificationType.Warning,
                    string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_DELETE_FAILED"),
                                  e.Message));
            }
        }

        public void ApplicationSettingsExportProfiles()
        {
            // Whatever ChooseDirectoryDialog returns is passed to ExportConfigurationProfiles. Any
            // exception becomes a warning that shows its message.
            string exportPath = FileDialogsService.ChooseDirectoryDialog();

            try
            {
                Configuration.ExportConfigurationProfiles(exportPath);
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByMessage(
                    NotificationType.Warning,
                    string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_EXPORT_FAILED"),
                                  e.Message));
            }
        }

        public void ApplicationSettingsCreateApplicationProfileWizard()
        {
            CreateApplicationProfileWizard.IsWizardShown = true;
        }

        public void ApplicationSettingsExportProfile()
        {
            UmdbSettingsActionService.ApplicationSettingsExportProfile(SelectedConfigurationProfileName);
        }

        public void ApplicationSettingsImportProfile()
        {
            // A cancelled file dialog returns null and nothing happens. If a profile of the same
            // name already exists, the user is asked, and only an explicit No stops the import.
            // The imported profile is then test-loaded, and any exception from the import or the
            // test load shows the failure message.
            string importPath = FileDialogsService.OpenDialog(FileDialogTargetType.APPLICATION_CONFIGURATION);

            if (importPath != null)
            {
                try
                {
                    if (Configuration.IsConfigurationProfileExisting(importPath))
                    {
                        bool? overwrite = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_IMPORT_OVERWRITE"), Configuration.GetConfigurationProfileNameFromPath(importPath)));
                        if (overwrite == false) return;
                    }
                    Configuration.TestLoadConfigurationProfile(Configuration.ImportConfigurationProfile(importPath));
                    ApplicationSettingsChanged();
                    NotificationService.ShowNotificationByMessage(
                        NotificationType.Info,
                        string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_IMPORT_SUCCESSFULLY"),
                                      Configuration.GetConfigurationProfileNameFromPath(importPath)));
                    _Logger.Info($"Imported profile {SelectedConfigurationProfileName} from {importPath}.");
                }
                catch (Exception e)
                {
                    NotificationService.ShowNotificationByMessage(
                        NotificationType.Warning,
                        string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_IMPORT_FAILED"),
                                      e.Message));
                }
            }
        }

        private bool ValidateSettings()
        {
            return UmdbSettingsViewModel.Model.ValidateUMDBSettings(true);
        }

        /// <summary>
        /// Saving stops silently on an empty name or on failed user-management validation. On
        /// success the profile is written under that name with true, where loading passes false,
        /// and the name becomes the selected profile.
        /// </summary>
        public void ApplicationSettingsSaveProfile()
        {
            if (string.IsNullOrEmpty(ApplicationSettingsConfigurationProfileNameToSave))
            {
                return;
            }

            if (!ValidateSettings())
            {
                return;
            }

            _Logger.Debug($"Saved profile {ApplicationSettingsConfigurationProfileNameToSave}.");
            Configuration.SetConfigurationProfile(_ConfigurationProfile, ApplicationSettingsConfigurationProfileNameToSave, true);

            SelectedConfigurationProfileName = ApplicationSettingsConfigurationProfileNameToSave;

            NotificationService.ShowNotificationByMessage(
                        NotificationType.Info,
                        string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("USERMANAGMENT_ACTIONLOG_SAVE_APPLICATIONPROFILE"),
                                      ApplicationSettingsConfigurationProfileNameToSave));
            ApplicationSettingsChanged();
        }

        public void LanguagenChanged(string newLanguage)
        {
            // Maps the displayed language name to its code and stores it in the profile before
            // switching the culture. Any culture property change that follows also reaches
            // OnGloblisationCultureChanged, which writes the culture name into the profile.
            string languageCode = GlobalisationSettings.Instance.GetLanguageCode(newLanguage);
            _Logger.Debug($"Changed language to {newLanguage} ({languageCode}).");
            _ConfigurationProfile.Language = languageCode;

            GlobalisationSettings.Instance.ChangeCulture(languageCode);
            ApplicationSettingsChanged();
        }

        public void ProjectLanguagenChanged(string newLanguage)
        {
            // The project language is separate from the user interface culture: it goes through
            // Configuration's own code lookup and ChangeProjectLanguage, not through
            // ChangeCulture.
            string languageCode = Configuration.GetProjectLanguageCode(newLanguage);
            _ConfigurationProfile.ProjectLanguage = languageCode;

            _Logger.Debug($"Changed project language to {newLanguage} ({languageCode}).");
            GlobalisationSettings.Instance.ChangeProjectLanguage(languageCode);
            ApplicationSettingsChanged();
        }

        public List<string> Languages
        {
            get { return GlobalisationSettings.Instance.Languages; }
        }

        public List<string> ProjectLanguages { get { return Configuration.ProjectLanguages; } }

        /// <summary>
        /// A plain pass-through to the profile. Like every settings setter here, it publishes
        /// AssistantListViewUpdate, and the handler for that event re-notifies all settings
        /// properties.
        /// </summary>
        public int ApplicationSettingsFilterTextMinimumLengthExpand
        {
            get { return _ConfigurationProfile.FilterTextMinimumLengthExpand; }
            set
            {
                _ConfigurationProfile.FilterTextMinimumLengthExpand = value;
                ApplicationSettingsChanged();
            }
        }

        public int ApplicationSettingsTimeOutWCFClient
        {
            // The setter also assigns the font-style property, but that property's getter ignores
            // its backing field and derives the style itself. The value 4 reads as Italic, any
            // other value as Normal.
            get { return _ConfigurationProfile.TimeOutWCFClient; }
            set
            {
                _ConfigurationProfile.TimeOutWCFClient = value;
                if (value == 4) ApplicationSettingsTimeOutWCFClientFontStyle = FontStyles.Italic;
                else ApplicationSettingsTimeOutWCFClientFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsTimeOutWCFClientFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsTimeOutWCFClientFontStyle
        {
            // The style is derived from the current timeout on each read, so it also follows a
            // profile loaded without this setter, once the settings broadcast re-notifies it.
            get
            {
                if (ApplicationSettingsTimeOutWCFClient == 4) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsTimeOutWCFClientFontStyle = value; }
        }

        public int ApplicationSettingsTimeOutWCFClientServerManager
        {
            // Same pattern as the WCF client timeout. Here the value 5 is shown in italics, and
            // every other value in normal style.
            get { return _ConfigurationProfile.TimeOutWCFClientServerManager; }
            set
            {
                _ConfigurationProfile.TimeOutWCFClientServerManager = value;
                if (value == 5) ApplicationSettingsTimeOutWCFClientServerManagerFontStyle = FontStyles.Italic;
                else ApplicationSettingsTimeOutWCFClientServerManagerFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsTimeOutWCFClientServerManagerFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsTimeOutWCFClientServerManagerFontStyle
        {
            get
            {
                if (ApplicationSettingsTimeOutWCFClientServerManager == 5) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsTimeOutWCFClientServerManagerFontStyle = value; }
        }

        public int ApplicationSettingsTimeOutWCFClientRestApi
        {
            // Same pattern as the WCF client timeout. Here the value 100 is shown in italics.
            get { return _ConfigurationProfile.TimeOutWCFClientRestApi; }
            set
            {
                _ConfigurationProfile.TimeOutWCFClientRestApi = value;
                if (value == 100) ApplicationSettingsTimeOutWCFClientRestApiFontStyle = FontStyles.Italic;
                else ApplicationSettingsTimeOutWCFClientRestApiFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsTimeOutWCFClientRestApiFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsTimeOutWCFClientRestApiFontStyle
        {
            get
            {
                if (ApplicationSettingsTimeOutWCFClientRestApi == 100) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsTimeOutWCFClientRestApiFontStyle = value; }
        }

        public int ApplicationSettingsTimeOutWCFClientDiscovery
        {
            // Same pattern as the WCF client timeout. Here the value 3500 is shown in italics.
            get { return _ConfigurationProfile.TimeOutWCFClientDiscovery; }
            set
            {
                _ConfigurationProfile.TimeOutWCFClientDiscovery = value;
                if (value == 3500) ApplicationSettingsTimeOutWCFClientDiscoveryFontStyle = FontStyles.Italic;
                else ApplicationSettingsTimeOutWCFClientDiscoveryFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsTimeOutWCFClientDiscoveryFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsTimeOutWCFClientDiscoveryFontStyle
        {
            get
            {
                if (ApplicationSettingsTimeOutWCFClientDiscovery == 3500) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsTimeOutWCFClientDiscoveryFontStyle = value; }
        }

        public int ApplicationSettingsBroadcastWCFClient
        {
            // Same pattern as the WCF client timeout. Here the broadcast interval 500 is shown in
            // italics.
            get { return _ConfigurationProfile.IntervalBroadcastWCFClient; }
            set
            {
                _ConfigurationProfile.IntervalBroadcastWCFClient = value;
                if (value == 500) ApplicationSettingsBroadcastWCFClientFontStyle = FontStyles.Italic;
                else ApplicationSettingsBroadcastWCFClientFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsBroadcastWCFClientFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsBroadcastWCFClientFontStyle
        {
            get
            {
                if (ApplicationSettingsBroadcastWCFClient == 500) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsBroadcastWCFClientFontStyle = value; }
        }

        public int ApplicationSettingsRefreshCheckWebOffice
        {
            // Same pattern as the WCF client timeout. Here the value 10 is shown in italics.
            get { return _ConfigurationProfile.IntervalRefreshCheckWebOffice; }
            set
            {
                _ConfigurationProfile.IntervalRefreshCheckWebOffice = value;
                if (value == 10) ApplicationSettingsRefreshCheckWebOfficeFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshCheckWebOfficeFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshCheckWebOfficeFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshCheckWebOfficeFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshCheckWebOffice == 10) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshCheckWebOfficeFontStyle = value; }
        }

        public int ApplicationSettingsRefreshArcMapConnectorMap
        {
            // Same pattern as the WCF client timeout. Here the value 20 is shown in italics.
            get { return _ConfigurationProfile.IntervalArcMapConnectorMap; }
            set
            {
                _ConfigurationProfile.IntervalArcMapConnectorMap = value;
                if (value == 20) ApplicationSettingsRefreshArcMapConnectorMapFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshArcMapConnectorMapFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshArcMapConnectorMapFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshArcMapConnectorMapFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshArcMapConnectorMap == 20) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshArcMapConnectorMapFontStyle = value; }
        }

        public int ApplicationSettingsRefreshArcMapConnectorPro
        {
            // Same pattern as the WCF client timeout. Here the value 7 is shown in italics.
            get { return _ConfigurationProfile.IntervalArcMapConnectorPro; }
            set
            {
                _ConfigurationProfile.IntervalArcMapConnectorPro = value;
                if (value == 7) ApplicationSettingsRefreshArcMapConnectorProFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshArcMapConnectorProFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshArcMapConnectorProFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshArcMapConnectorProFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshArcMapConnectorPro == 7) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshArcMapConnectorProFontStyle = value; }
        }

        public int ApplicationSettingsRefreshArcMapConnectorHttpService
        {
            // Same pattern as the WCF client timeout. Here the value 30 is shown in italics.
            get { return _ConfigurationProfile.IntervalArcMapConnectorHttpService; }
            set
            {
                _ConfigurationProfile.IntervalArcMapConnectorHttpService = value;
                if (value == 30) ApplicationSettingsRefreshArcMapConnectorHttpServiceFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshArcMapConnectorHttpServiceFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshArcMapConnectorHttpServiceFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshArcMapConnectorHttpService == 30) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshArcMapConnectorHttpServiceFontStyle = value; }
        }

        public int ApplicationSettingsRefreshArcMapConnectorHttpServiceServices
        {
            // Same pattern as the WCF client timeout. Here the value 3 is shown in italics.
            get { return _ConfigurationProfile.IntervalArcMapConnectorHttpServiceServices; }
            set
            {
                _ConfigurationProfile.IntervalArcMapConnectorHttpServiceServices = value;
                if (value == 3) ApplicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshArcMapConnectorHttpServiceServices == 3) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle = value; }
        }

        public int ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueue
        {
            // Same pattern as the WCF client timeout. Here the value 2 is shown in italics.
            get { return _ConfigurationProfile.IntervalArcMapConnectorHttpServiceKeepInQueue; }
            set
            {
                _ConfigurationProfile.IntervalArcMapConnectorHttpServiceKeepInQueue = value;
                if (value == 2) ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueue == 2) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle = value; }
        }

        public int ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDs
        {
            // Same pattern as the WCF client timeout. Here the value 15 is shown in italics.
            get { return _ConfigurationProfile.IntervalEnforceLoadWcfConnectedServiceIDs; }
            set
            {
                _ConfigurationProfile.IntervalEnforceLoadWcfConnectedServiceIDs = value;
                if (value == 15) ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDs == 15) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle = value; }
        }

        public int ApplicationSettingsRefreshWCFClientConnectedMap
        {
            // Same pattern as the WCF client timeout. Here the value 1 is shown in italics.
            get { return _ConfigurationProfile.IntervalWCFClientConnectedMap; }
            set
            {
                _ConfigurationProfile.IntervalWCFClientConnectedMap = value;
                if (value == 1) ApplicationSettingsRefreshWCFClientConnectedMapFontStyle = FontStyles.Italic;
                else ApplicationSettingsRefreshWCFClientConnectedMapFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsRefreshWCFClientConnectedMapFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsRefreshWCFClientConnectedMapFontStyle
        {
            get
            {
                if (ApplicationSettingsRefreshWCFClientConnectedMap == 1) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsRefreshWCFClientConnectedMapFontStyle = value; }
        }

        public int ApplicationSettingsTimeoutWCFClientConnectedMap
        {
            // Same pattern as the WCF client timeout. Here the value 5000 is shown in italics.
            get { return _ConfigurationProfile.TimeoutWCFClientConnectedMap; }
            set
            {
                _ConfigurationProfile.TimeoutWCFClientConnectedMap = value;
                if (value == 5000) ApplicationSettingsTimeoutWCFClientConnectedMapFontStyle = FontStyles.Italic;
                else ApplicationSettingsTimeoutWCFClientConnectedMapFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsTimeoutWCFClientConnectedMapFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsTimeoutWCFClientConnectedMapFontStyle
        {
            get
            {
                if (ApplicationSettingsTimeoutWCFClientConnectedMap == 5000) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsTimeoutWCFClientConnectedMapFontStyle = value; }
        }

        public int ApplicationSettingsIntervalWcfIdleAfterNoRenewServices
        {
            // Same pattern as the WCF client timeout. Here the value 2 is shown in italics.
            get { return _ConfigurationProfile.RefreshWcfIdleAfterNoRenewServices; }
            set
            {
                _ConfigurationProfile.RefreshWcfIdleAfterNoRenewServices = value;
                if (value == 2) ApplicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle = FontStyles.Italic;
                else ApplicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle
        {
            get
            {
                if (ApplicationSettingsIntervalWcfIdleAfterNoRenewServices == 2) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle = value; }
        }

        public int ApplicationSettingsIntervalXmlValidationAgainstXsd
        {
            // Same pattern as the WCF client timeout. Here the value 2 is shown in italics.
            get { return _ConfigurationProfile.RefreshXmlValidationAgainstXsd; }
            set
            {
                _ConfigurationProfile.RefreshXmlValidationAgainstXsd = value;
                if (value == 2) ApplicationSettingsIntervalXmlValidationAgainstXsdFontStyle = FontStyles.Italic;
                else ApplicationSettingsIntervalXmlValidationAgainstXsdFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsIntervalXmlValidationAgainstXsdFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsIntervalXmlValidationAgainstXsdFontStyle
        {
            get
            {
                if (ApplicationSettingsIntervalXmlValidationAgainstXsd == 2) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsIntervalXmlValidationAgainstXsdFontStyle = value; }
        }

        public int ApplicationSettingsIsIdleTime
        {
            // Same pattern as the WCF client timeout. Here the value 13 is shown in italics.
            get { return _ConfigurationProfile.IsIdleTime; }
            set
            {
                _ConfigurationProfile.IsIdleTime = value;
                if (value == 13) ApplicationSettingsIsIdleTimeFontStyle = FontStyles.Italic;
                else ApplicationSettingsIsIdleTimeFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _applicationSettingsIsIdleTimeFontStyle = FontStyles.Normal;
        public FontStyle ApplicationSettingsIsIdleTimeFontStyle
        {
            get
            {
                if (ApplicationSettingsIsIdleTime == 13) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _applicationSettingsIsIdleTimeFontStyle = value; }
        }

        public bool EnableMultiEdit
        {
            // Same idea for a flag: enabling multi-edit is shown in italics, and disabling it in
            // normal style.
            get { return _ConfigurationProfile.EnableMultiEdit; }
            set
            {
                _ConfigurationProfile.EnableMultiEdit = value;
                if (value) EnableMultiEditFontStyle = FontStyles.Italic;
                else EnableMultiEditFontStyle = FontStyles.Normal;
                ApplicationSettingsChanged();
            }
        }

        private FontStyle _enableMultiEditFontStyle = FontStyles.Normal;
        public FontStyle EnableMultiEditFontStyle
        {
            get
            {
                if (EnableMultiEdit) return FontStyles.Italic;
                return FontStyles.Normal;
            }
            set { _enableMultiEditFontStyle = value; }
        }

        public string ApplicationSettingsMobilePlusProjectPath
        {
            // Accepts any string. ChangeMobilePlusProjectDirectory checks that the directory
            // exists before assigning; a direct binding does not check.
            get { return _ConfigurationProfile.MobilePlusProjectPath; }
            set
            {
                _ConfigurationProfile.MobilePlusProjectPath = value;
                ApplicationSettingsChanged();
            }
        }


        public string ApplicationSettingsPlanningInformationPath
        {
            get { return _ConfigurationProfile.PlanningInformationConfigurationPath; }
            set
            {
                _ConfigurationProfile.PlanningInformationConfigurationPath = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsUseTechnicalFieldNameInsteadAlias
        {
            get { return _ConfigurationProfile.IsTechnicalFieldNamesUsedInsteadAlias; }
            set
            {
                _ConfigurationProfile.IsTechnicalFieldNamesUsedInsteadAlias = value;
                ApplicationSettingsChanged();
            }
        }

        public string ApplicationSettingsWOUrl
        {
            get { return _ConfigurationProfile.WOUrl; }
            // Leading and trailing whitespace is trimmed before storing, and null stays null. The
            // user-management admin URL below is treated the same way.
            set
            {
                _ConfigurationProfile.WOUrl = value?.Trim();
                ApplicationSettingsChanged();
            }
        }

        public string ApplicationSettingsWoUMAWUrl
        {
            get { return _ConfigurationProfile.WOUMAdminWebUrl; }
            set
            {
                _ConfigurationProfile.WOUMAdminWebUrl = value?.Trim();
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsUMOpenAdminWebSimpleMenu
        {
            get { return _ConfigurationProfile.ISUMAdminWebSimpleMenuOpened; }
            set
            {
                _ConfigurationProfile.ISUMAdminWebSimpleMenuOpened = value;
                ApplicationSettingsChanged();
            }
        }

        public string ApplicationSettingsLanguage
        {
            // Read-only: the displayed language key is looked up from the stored code, and changes
            // go through LanguagenChanged.
            get { return GlobalisationSettings.Instance.GetLanguageKey(_ConfigurationProfile.Language); }
        }

        public string ApplicationSettingsProjectLanguage
        {
            get { return Configuration.GetProjectLanguageKey(_ConfigurationProfile.ProjectLanguage); }
        }

        public bool IsApplicationSettingsConfigurationViewEnabledHtml
        {
            get { return _ConfigurationProfile.IsConfigurationViewEnabledHtml; }
            set
            {
                _ConfigurationProfile.IsConfigurationViewEnabledHtml = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsConfigurationViewEnabledFlex
        {
            get { return _ConfigurationProfile.IsConfigurationViewEnabledFlex; }
            set
            {
                _ConfigurationProfile.IsConfigurationViewEnabledFlex = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsConfigurationViewEnabledMobile
        {
            get { return _ConfigurationProfile.IsConfigurationViewEnabledMobile; }
            set
            {
                _ConfigurationProfile.IsConfigurationViewEnabledMobile = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsConnectorsConnectToDifferentUsernames
        {
            get { return _ConfigurationProfile.IsConnectorsConnectToDifferentUsernames; }
            set
            {
                _ConfigurationProfile.IsConnectorsConnectToDifferentUsernames = value;
                ApplicationSettingsChanged();
            }
        }


        public bool IsApplicationSettingsHttpEnabled
        {
            get { return _ConfigurationProfile.IsWebOfficeRestServiceEnabled; }
            set
            {
                _ConfigurationProfile.IsWebOfficeRestServiceEnabled = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsLogRestHttpResponsesEnabled
        {
            get { return _ConfigurationProfile.IsLogRestResponses; }
            set
            {
                _ConfigurationProfile.IsLogRestResponses = value;
                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsDebugMode
        {
            get { return _ConfigurationProfile.IsDebugMode; }
            // Leaving debug mode also switches REST response logging off, so this setter never
            // leaves logging on with debug mode off.
            set
            {
                _ConfigurationProfile.IsDebugMode = value;
                if (!_ConfigurationProfile.IsDebugMode)
                {
                    _ConfigurationProfile.IsLogRestResponses = false;
                }

                //Update Global CultureObjects
                DispatcherHelper.SetWindowBusyState(true);
                GlobalisationSettings.Instance.RaiseCultureChanged();
                DispatcherHelper.SetWindowBusyState(false);

                ApplicationSettingsChanged();
            }
        }

        public bool IsApplicationSettingsProjectConfigurationCreateBackupEnabled
        {
            get { return _ConfigurationProfile.IsProjectConfigurationCreateBackupEnabled; }
            set
            {
                _ConfigurationProfile.IsProjectConfigurationCreateBackupEnabled = value;
                ApplicationSettingsChanged();
            }
        }

        public void SetApplicationSettingsWOAdminPassword(Shared.Control.PasswordChangedEventArgs e)
        {
            // Whitespace around the new password is trimmed before it is stored.
            // IsWoAdminPasswordEmpty checks the decrypted form and is refreshed by the settings
            // broadcast.
            _ConfigurationProfile.WOAdminPassword = e.NewPassword.Trim();
            ApplicationSettingsChanged();
        }

        public bool IsWoAdminPasswordEmpty
        {
            get { return string.IsNullOrEmpty(_ConfigurationProfile.WOAdminPasswordDecrypted); }
        }

        public FlowDirection FlowDirection
        {
            get { return GlobalisationSettings.Instance.FlowDirection; }
        }

        public void AboutOpenMyBralemexUrl()
        {
            UrlHelper.OpenURL(ApplicationAboutURL);
        }

        public void AboutOpenMyBralemexWOUrl()
        {
            UrlHelper.OpenURL(ApplicationAboutWOURL);
        }

        public void AboutOpenSupportedArcGISVersionsUrl()
        {
            UrlHelper.OpenURL(ApplicationAboutSupportedArcGISVersionsUrl);
        }

        /// <summary>
        /// Registers through the weak PropertyChangedEventManager with an empty property name,
        /// which listens to every property change of the globalisation settings, and then applies
        /// the profile language.
        /// </summary>
        private void InitCultureEvents()
        {
            PropertyChangedEventManager.AddHandler(GlobalisationSettings.Instance, OnGloblisationCultureChanged, string.Empty);
            GlobalisationSettings.Instance.ChangeCulture(_ConfigurationProfile.Language);
        }

        private bool _IsEditProjectTabSelected;
        public bool IsEditProjectTabSelected
        {
            get { return _IsEditProjectTabSelected; }
            set
            {
                _IsEditProjectTabSelected = value;
                NotifyOfPropertyChange(() => IsEditProjectTabSelected);
            }
        }

        #endregion

        public ConfigurationProfile ConfigurationProfile { get { return _ConfigurationProfile; } }

        /// <summary>
        /// Only the constructor-injected services are usable here, because the [Dependency]
        /// properties are set later. ShellManagerService is already assigned when InitCultureEvents
        /// runs, so a culture handler that reads OpenedProject at that point can create the project
        /// container. The UmdbSettingsViewModel setter builds its model from this instance, and the
        /// initial refreshes run after the timer has started.
        /// </summary>
        public ShellViewModel(UnityContainer container, ConfigurationProfile config, IEventAggregator eventAggregator,
                              INotificationService notificationService,
                              ShellManagerService shellManagerService,
                              UserManagementService umService,
                              UmdbSettingsViewModel umdbSettingsViewModel)
        {
            _notificationService = notificationService;

            Container = container;
            _ConfigurationProfile = config;
            ShellManagerService = shellManagerService;
            notificationService.NotificationSelected += NotificationService_NotificationSelected;
            notificationService.NotificationAdded += NotificationService_NotificationAdded;

            _EventAggregator = eventAggregator;
            eventAggregator.Subscribe(this);

            InitCultureEvents();

            _CopyNotificationCommand = new DelegatedCommand(o => true,
                                                                        o => CopyNotification(o as INotification));

            _CopyVersionCommand = new DelegatedCommand(o => true,
                                                                        o => CopyVersion());

            _RefreshOpenedProjectsTimer.Tick += RefreshOpenedProjectsTimer_Tick;
            _RefreshOpenedProjectsTimer.Interval = new TimeSpan(0, 0, 0, 4); //4 seconds
            _RefreshOpenedProjectsTimer.Start();

            // Enabled while the project's tree view exists. The save itself runs on a worker task,
            // and the command returns at once.
            SaveProjectCommand = new DelegatedCommand(c => OpenedProject != null && OpenedProject.LoadingTreeview != null,
                                                                        c =>
                                                                        {
                                                                            if (OpenedProject != null && OpenedProject.LoadingTreeview != null)
                                                                            {
                                                                                Task.Run(() => OpenedProject.LoadingTreeview.ProjectSave());
                                                                            }
                                                                            return Task.FromResult(0);
                                                                        });

            UserManagementService = umService;
            UmdbSettingsViewModel = umdbSettingsViewModel;

            RefreshOpenedProjects();
            RefreshActiveProjects();
            RefreshInactiveProjects();
        }

        /// <summary>
        /// Every 4 seconds all three project lists are rebuilt when their contents changed, and
        /// left alone otherwise.
        /// </summary>
        private void RefreshOpenedProjectsTimer_Tick(object sender, EventArgs e)
        {
            RefreshOpenedProjects();
            RefreshActiveProjects();
            RefreshInactiveProjects();
        }

        /// <summary>
        /// An order-insensitive comparison. The counts must match, every shown item needs an Equals
        /// match in the loaded list, and every loaded path needs a case-insensitive path match
        /// among the shown items. Example: a shown C:\P\A.xml and a loaded c:\p\a.xml pass the
        /// second pass, while the first pass depends on ProjectItem.Equals. A false result makes
        /// the caller rebuild its list.
        /// </summary>
        private bool AreProjectItemListsEqual(ObservableCollection<ProjectItem> showList, ObservableCollection<ProjectItem> loadList)
        {
            if (showList == null && loadList != null)
            {
                return false;
            }
            if (showList != null && loadList == null)
            {
                return false;
            }
            if (showList.Count != loadList.Count)
            {
                return false;
            }

            var isDifferent = false;
            foreach (var item in showList)
            {
                var foundEqualItem = false;
                foreach (var item2 in loadList)
                {
                    if (item2.Equals(item))
                    {
                        foundEqualItem = true;
                        break;
                    }
                }
                if (!foundEqualItem)
                {
                    isDifferent = true;
                    break;
                }
            }
            if (isDifferent)
            {
                return false;
            }
            isDifferent = false;
            foreach (var item in loadList)
            {
                var foundEqualItem = false;
                foreach (var item2 in showList)
                {
                    if (item2.ProjectPath.ToLower().Equals(item.ProjectPath.ToLower()))
                    {
                        foundEqualItem = true;
                        break;
                    }
                }
                if (!foundEqualItem)
                {
                    isDifferent = true;
                    break;
                }
            }
            if (isDifferent)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-notifies the string lists, then builds the filtered openable list on the UI thread.
        /// ProjectsToOpen is replaced only when it differs, so an unchanged list keeps its items
        /// and their selection. The filter is a case-insensitive prefix on the file name without
        /// extension: "ro" keeps Roads.xml and drops Main.xml.
        /// </summary>
        private void RefreshOpenedProjects()
        {
            NotifyOfPropertyChange(() => ProjectsOpened);
            NotifyOfPropertyChange(() => RecentProjectsToOpen);
            NotifyOfPropertyChange(() => ProjectsToSave);
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                ObservableCollection<ProjectItem> tempProjectsToOpen = new ObservableCollection<ProjectItem>();
                ShellManagerService.GetProjectsToOpen(this).Where(p => string.IsNullOrEmpty(SelectedProjectToOpenFilterText) || Path.GetFileNameWithoutExtension(p?.ProjectPath?.ToLower()).StartsWith(SelectedProjectToOpenFilterText?.ToLower())).ToList().ForEach(project => tempProjectsToOpen.Add(project));
                if (!AreProjectItemListsEqual(ProjectsToOpen, tempProjectsToOpen))
                {
                    var selectedProjects = ProjectsToOpen.Where(p => p.IsSelected).ToList();
                    ProjectsToOpen.Clear();
                    tempProjectsToOpen.ToList().ForEach(project => ProjectsToOpen.Add(project));

                    // Selection survives a rebuild only by an exact, case-sensitive path match,
                    // and only if the old item was not already open. Otherwise the old item object
                    // is unselected.
                    foreach (ProjectItem selectedProject in selectedProjects)
                    {
                        ProjectItem foundProject = ProjectsToOpen.FirstOrDefault(p => object.Equals(p.ProjectPath, selectedProject?.ProjectPath) && !selectedProject.IsProjectAlreadyOpened);
                        if (foundProject != null)
                        {
                            foundProject.IsSelected = true;
                        }
                        else
                        {
                            selectedProject.IsSelected = false;
                        }
                    }
                }
            });

            // Errors are not shown here, because this method also runs on every timer tick.
            RefreshLicenseLevel(false);
        }

        /// <summary>
        /// Same rebuild-and-keep-selection scheme as RefreshOpenedProjects, without a filter.
        /// RefreshInactiveProjects below does the same for the inactive list.
        /// </summary>
        private void RefreshActiveProjects()
        {
            NotifyOfPropertyChange(() => ActiveProjects);
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                ObservableCollection<ProjectItem> tempActiveProjects = new ObservableCollection<ProjectItem>();
                ShellManagerService.GetActiveProjects(this).ToList().ForEach(project => tempActiveProjects.Add(project));
                if (!AreProjectItemListsEqual(ActiveProjects, tempActiveProjects))
                {
                    var selectedProjects = ActiveProjects.Where(p => p.IsSelected).ToList();
                    ActiveProjects.Clear();
                    tempActiveProjects.ToList().ForEach(project => ActiveProjects.Add(project));

                    foreach (ProjectItem selectedProject in selectedProjects)
                    {
                        ProjectItem foundProject = ActiveProjects.FirstOrDefault(p => object.Equals(p.ProjectPath, selectedProject?.ProjectPath) && !selectedProject.IsProjectAlreadyOpened);
                        if (foundProject != null)
                        {
                            foundProject.IsSelected = true;
                        }
                        else
                        {
                            selectedProject.IsSelected = false;
                        }
                    }
                }
            });
        }

        private void RefreshInactiveProjects()
        {
            NotifyOfPropertyChange(() => InactiveProjects);
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                ObservableCollection<ProjectItem> tempInactiveProjects = new ObservableCollection<ProjectItem>();
                ShellManagerService.GetInactiveProjects(this).ToList().ForEach(project => tempInactiveProjects.Add(project));

                if (!AreProjectItemListsEqual(InactiveProjects, tempInactiveProjects))
                {
                    var selectedProjects = InactiveProjects.Where(p => p.IsSelected).ToList();
                    InactiveProjects.Clear();
                    tempInactiveProjects.ToList().ForEach(project => InactiveProjects.Add(project));
                    foreach (ProjectItem selectedProject in selectedProjects)
                    {
                        ProjectItem foundProject = InactiveProjects.FirstOrDefault(p => object.Equals(p.ProjectPath, selectedProject?.ProjectPath) && !selectedProject.IsProjectAlreadyOpened);
                        if (foundProject != null)
                        {
                            foundProject.IsSelected = true;
                        }
                        else
                        {
                            selectedProject.IsSelected = false;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// With showException false, any failure is silent; with true, it is shown as a warning
        /// notification.
        /// </summary>
        private void RefreshLicenseLevel(bool showException = true)
        {
            try
            {
                ConfigurationProfile.LicenseService.RefreshLicenseLevel();
            }
            catch (Exception e)
            {
                if (showException)
                {
                    NotificationService.ShowNotificationByException(NotificationType.Warning, e);
                }
            }
        }

        /// <summary>
        /// Re-announces Notifications so that the menu's notification list is read again.
        /// </summary>
        private void NotificationService_NotificationAdded(int id)
        {
            NotifyOfPropertyChange(() => Notifications);
        }

        public ObservableCollection<INotification> Notifications
        {
            get { return NotificationService.Notifications; }
        }

        private readonly ICommand _CopyNotificationCommand;
        public ICommand CopyNotificationCommand { get { return _CopyNotificationCommand; } }

        private readonly ICommand _CopyVersionCommand;
        public ICommand CopyVersionCommand { get { return _CopyVersionCommand; } }

        /// <summary>
        /// A null parameter, as from a command invoked without one, copies all current
        /// notifications. A single notification copies only that one.
        /// </summary>
        private Task<int> CopyNotification(INotification notification)
        {
            var notifications = notification != null ? new List<INotification> { notification } : Notifications.ToList();
            NotificationService.CopyNotificationsToClipboard(notifications);
            return Task.FromResult(0);
        }

        public Task<int> CopyVersion()
        {
            // The long version text is trimmed before it goes to the clipboard.
            System.Windows.Clipboard.SetText(Configuration.IXVETIAVersionTextLongVersion.Trim());
            return Task.FromResult(0);
        }

        public void OpenLogDirectory()
        {
            Process.Start(Path.Combine(Configuration.WOAuthorAppDirectory, "logs"));
        }

        /// <summary>
        /// Suggests a CSV file name stamped with the current time in the
        /// GlobalConstants.TIME_PATH_MINUTES format. A cancelled dialog exports nothing, and
        /// failures become warnings.
        /// </summary>
        public void ExportNotifications()
        {
            try
            {
                var outputFilePath = FileDialogsService.SaveDialog(FileDialogTargetType.DOUCMENTS,
                                                                   null,
                                                                   null,
                                                                   string.Format("WebOffice_author_Notification_Logs_{0}.csv", DateTime.Now.ToString(GlobalConstants.TIME_PATH_MINUTES)));

                if (outputFilePath != null)
                {
                    NotificationService.ExportNotifications(outputFilePath, Notifications.ToList());
                }
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByException(NotificationType.Warning, e);
            }
        }

        /// <summary>
        /// Selecting a notification opens the menu on the notifications tab (11) and brings this
        /// window to the front.
        /// </summary>
        private void NotificationService_NotificationSelected(int id)
        {
            IsApplicationMenuOpened = true;
            SelecteMenuItemIndex = APPLICATION_MENU_INDEX_NOTIFICATIONS;
            IxvetiaBootstrapperCaliburn.FocusShellView(this);
        }

        /// <summary>
        /// When true, OpenProject skips its already-opened check for this window and picks the
        /// matching common-ground entry for LoadProject.
        /// </summary>
        public bool IsOpenedByCommonProject { get; private set; }

        bool _AutoSaveAfterOpen = false;
        /// <summary>
        /// Only records the request. Nothing opens until OnViewLoaded, when the view exists.
        /// </summary>
        public void InitWithLoadProject(string absolutePath, bool autoSaveAfterOpen, bool isOpenedByCommonProject)
        {
            _AutoSaveAfterOpen = autoSaveAfterOpen;
            IsOpenedByCommonProject = isOpenedByCommonProject;
            AbsolutePath = absolutePath;
        }

        /// <summary>
        /// Opens a path recorded by InitWithLoadProject and saves it right away when auto-save was
        /// requested. It then tests the WebOffice connection without a busy cursor and without
        /// awaiting the test.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            if (AbsolutePath != null)
            {
                OpenProject(AbsolutePath);
                if (_AutoSaveAfterOpen)
                {
                    ProjectSaveClicked();
                }
            }
            TestWebOfficeConnection(false);
        }

        private bool _IsProjectSettingsExpanded;
        public bool IsProjectSettingsExpanded
        {
            get { return _IsProjectSettingsExpanded; }
            set { _IsProjectSettingsExpanded = value; NotifyOfPropertyChange(() => IsProjectSettingsExpanded); }
        }

        /// <summary>
        /// Ignores null, empty and non-existent paths, and the path may be adjusted by
        /// TryToEnhanceWebOfficeProjectDirectoryPath. The open project must agree to close, passing
        /// true; then it is deactivated, the path stored, and the license refreshed with errors
        /// shown. The settings broadcast lets the view re-read ApplicationSettingsWOProjectPath,
        /// which validates the new directory.
        /// </summary>
        public void ChangeProjectDirectory(string path)
        {
            if (path == null || string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }

            path = ProjectConfigurationDatabase.TryToEnhanceWebOfficeProjectDirectoryPath(FileSystem, path);

            OpenedProject.CanClose(result =>
            {
                if (result)
                {
                    OpenedProject.ActivateItemAsync(null);
                    _ConfigurationProfile.WOProjectPath = path;

                    RefreshLicenseLevel();
                    ApplicationSettingsChanged();
                }
            }, true);
        }

        public void ChangeProjectDirectory()
        {
            // A cancelled chooser returns null and changes nothing; otherwise the same checks as
            // in the path overload apply.
            string filePath = FileDialogsService.ChooseDirectoryDialog(_ConfigurationProfile.WOProjectPath);
            if (filePath != null)
            {
                ChangeProjectDirectory(filePath);
            }
        }

        /// <summary>
        /// The chosen directory must exist; otherwise the profile value stays as it was.
        /// ChangePlanningInformationDirectory below follows the same rule.
        /// </summary>
        public void ChangeMobilePlusProjectDirectory()
        {
            string filePath = FileDialogsService.ChooseDirectoryDialog(_ConfigurationProfile.MobilePlusProjectPath);
            if (filePath == null || string.IsNullOrEmpty(filePath)
                                 || !Directory.Exists(filePath))
            {
                return;
            }

            ApplicationSettingsMobilePlusProjectPath = filePath;
        }

        public void ChangePlanningInformationDirectory()
        {
            string filePath = FileDialogsService.ChooseDirectoryDialog(_ConfigurationProfile.PlanningInformationConfigurationPath);
            if (filePath == null || string.IsNullOrEmpty(filePath)
                                 || !Directory.Exists(filePath))
            {
                return;
            }

            ApplicationSettingsPlanningInformationPath = filePath;
        }

        public void OpenProjectDirectory()
        {
            // Reading ApplicationSettingsWOProjectPath here also re-runs directory validation
            // before the folder is opened.
            if (!UrlHelper.OpenFile(ApplicationSettingsWOProjectPath))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_OPENPROJECTDIRECTORY_INVALID_PATH"));
            }
        }

        /// <summary>
        /// Makes overlapping calls return at once. It is reset on both the normal path and the
        /// exception path.
        /// </summary>
        private bool _TestWebofficeConnectionRunning = false;
        public async Task TestWebOfficeConnection()
        {
            await TestWebOfficeConnection(setMouseBusy: true);
        }

        /// <summary>
        /// LoadProfile and OnViewLoaded pass false, so they get no busy cursor. An online result
        /// always shows success. A failure is reported only when the wizard is not in its
        /// no-profile start state, and a rejected login gets its own message.
        /// </summary>
        public async Task TestWebOfficeConnection(bool setMouseBusy)
        {
            try
            {
                if (_TestWebofficeConnectionRunning)
                {
                    return;
                }

                _TestWebofficeConnectionRunning = true;
                if (setMouseBusy)
                {
                    DispatcherHelper.SetWindowBusyState(true);
                }

                if (await WebOfficeService.TestIsOnlineAsync())
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Info, Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_SUCCESS"));
                }
                else if (!CreateApplicationProfileWizard.IsWizardShownAndNoProfileHaveBeenExistingWhenLoading)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Info, Globalisation.Helper.GlobalisationHelper.LocaliseString(WebOfficeService.IsLoginRejected ? "AUTHORISATION_DENIED" : "APPLICATION_SETTINGS_WO_TEST_CONNECTION_FAILED"));
                }
                _TestWebofficeConnectionRunning = false;

                if (setMouseBusy)
                {
                    DispatcherHelper.SetWindowBusyState(false);
                }
            }
            catch (Exception e)
            {
                _Logger.Error("TestWebOfficeConnection(): " + e?.Message);
                _TestWebofficeConnectionRunning = false;
                if (setMouseBusy)
                {
                    DispatcherHelper.SetWindowBusyState(false);
                }
            }
        }

        /// <summary>
        /// An empty path returns silently; a path that cannot be opened gives the invalid-path
        /// warning. OpenPlanningInformationDirectory below behaves the same way.
        /// </summary>
        public void OpenMobilePlusProjectDirectory()
        {
            if (string.IsNullOrEmpty(ApplicationSettingsMobilePlusProjectPath))
            {
                return;
            }

            if (!UrlHelper.OpenFile(ApplicationSettingsMobilePlusProjectPath))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_OPENPROJECTDIRECTORY_INVALID_PATH"));
            }
        }

        public void OpenPlanningInformationDirectory()
        {
            if (string.IsNullOrEmpty(ApplicationSettingsPlanningInformationPath))
            {
                return;
            }

            if (!UrlHelper.OpenFile(ApplicationSettingsPlanningInformationPath))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_OPENPROJECTDIRECTORY_INVALID_PATH"));
            }
        }

        /// <summary>
        /// Clearing the loaded XSD path and the last-tested directory makes the next read of
        /// ApplicationSettingsWOProjectPath treat the directory as new, so the loading tab and its
        /// warnings appear again.
        /// </summary>
        public void ReloadProjectDirectory()
        {
            ShellManagerService.ClearLoadedXsdPath();
            _ApplicationSettingsWOProjectPathLastTest = null;
            NotifyOfPropertyChange(() => ApplicationSettingsWOProjectPath);
        }

        /// <summary>
        /// Publishes AssistantListViewUpdate. This window's Handle answers by re-notifying every
        /// settings property, and other subscribers of the same aggregator receive the message too.
        /// </summary>
        public void ApplicationSettingsChanged()
        {
            DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.AssistantListViewUpdate));
        }

        /// <summary>
        /// The project view model calls this after loading, so the Open list shows its new
        /// already-opened state without waiting for the timer.
        /// </summary>
        public void ProjectLoadedByProjectViewModel()
        {
            RefreshOpenedProjects();
        }

        /// <summary>
        /// These ribbon methods forward to the opened project. Through the lazy getter, they act on
        /// the empty container when nothing is loaded.
        /// </summary>
        public void RibbonWOMenuShowPublish()
        {
            OpenedProject.RibbonWOMenuShowPublish();
        }

        public void RibbonWebMapMenuOverwriteWebMap()
        {
            OpenedProject.RibbonWebMapMenuOverwriteWebMap();
        }

        public void RibbonWebMapMenuSaveWebMap()
        {
            OpenedProject.RibbonWebMapMenuSaveWebMap();
        }

        public void RibbonWOMenuShowWebOfficeUrls(bool hasBeenPublished)
        {
            OpenedProject.RibbonWOMenuShowWebOfficeUrls(hasBeenPublished);
        }

        public void RibbonEditMenuSaveProject()
        {
            OpenedProject.RibbonEditMenuSaveProject();
        }

        public void RibbonWOMenuSaveProjectConfigurations()
        {
            OpenedProject.RibbonWOMenuSaveProjectConfigurations();
        }

        /// <summary>
        /// Write-only. The tab switch is posted to the UI thread and is skipped until
        /// ApplicationMenuOpened has captured the menu control, and the value must be a valid index
        /// into the menu's items. Every set also refocuses the Open filter box, whichever tab was
        /// chosen.
        /// </summary>
        public int SelecteMenuItemIndex
        {
            set
            {
                if (ApplicationMenu != null)
                {
                    Execute.BeginOnUIThread(() =>
                    {
                        ApplicationMenu.SelectedTabItem = ApplicationMenu.Items[value];
                    });
                }
                FocusSelectedProjectToOpenFilter();
            }
        }

        ApplicationMenu2010 ApplicationMenu { get; set; }

        public void ApplicationMenuOpened()
        {
            ApplicationMenuOpened(null);
        }

        /// <summary>
        /// The menu control is taken from OriginalSource of a routed call. The parameterless
        /// overload keeps the control captured earlier.
        /// </summary>
        public void ApplicationMenuOpened(RoutedEventArgs routedEvent)
        {
            if (routedEvent != null)
            {
                ApplicationMenu = routedEvent.OriginalSource as ApplicationMenu2010;
            }

            IsApplicationMenuOpened = true;
        }

        /// <summary>
        /// The decision is delegated to the project with false, whereas profile and directory
        /// changes pass true.
        /// </summary>
        public void CanClose(Action<bool> callback)
        {
            OpenedProject.CanClose(callback, false);
        }

        /// <summary>
        /// Bridges the callback to a Task. TrySetResult ignores any second callback.
        /// </summary>
        public override System.Threading.Tasks.Task<bool> CanCloseAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            var closing = new System.Threading.Tasks.TaskCompletionSource<bool>();
            CanClose(c => closing.TrySetResult(c));
            return closing.Task;
        }

        bool _isClosed = false;
        /// <summary>
        /// Only a real close tears the window down: _isClosed makes later path reads return null,
        /// the window is unregistered, and Dispose runs. A plain deactivation keeps everything.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);

            if (close)
            {
                _isClosed = true;
                ShellManagerService.WindowClosed(this);
                Dispose();
            }
        }

        /// <summary>
        /// Unsubscribes through the stored notification service, stops and drops the timer, and
        /// assigns null to OpenedProject. That assignment deactivates the item and re-initialises
        /// the wizards with null.
        /// </summary>
        public void Dispose()
        {
            _notificationService.NotificationSelected -= NotificationService_NotificationSelected;
            _notificationService.NotificationAdded -= NotificationService_NotificationAdded;

            _RefreshOpenedProjectsTimer?.Stop();
            _RefreshOpenedProjectsTimer = null;
            OpenedProject = null;
        }

        /// <summary>
        /// Reopens the menu through the parameterless overload, which keeps the menu control
        /// captured earlier.
        /// </summary>
        public void ProjectClosed()
        {
            ApplicationMenuOpened();
        }

        /// <summary>
        /// ProjectSaveAsync is started and not awaited.
        /// </summary>
        public void ProjectSaveClicked()
        {
            OpenedProject.ProjectSaveAsync();
        }

        public void ProjectSaveConfigurationsClicked()
        {
            OpenedProject.ProjectSaveConfigurations();
        }

        /// <summary>
        /// A typed name wins over a selected existing project. "Roads" becomes Roads.xml inside the
        /// profile's project directory, while an empty typed name uses the selected path as it is.
        /// Only an explicit No to the overwrite question stops the save, and an empty
        /// ProjectNameToSaveAs passes null instead of a name.
        /// </summary>
        public void ProjectSaveAsClicked()
        {
            string newProjectPath = string.IsNullOrEmpty(ProjectToSaveAs) ? SelectedProjectToSaveAs : Path.Combine(_ConfigurationProfile.WOProjectPath, ProjectToSaveAs.AddCharsAtEndIfMissing(".xml"));
            if (File.Exists(newProjectPath))
            {
                bool? overwrite = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_SAVE_AS_OVERWRITE_QUESTION"), Path.GetFileNameWithoutExtension(newProjectPath)));
                if (overwrite == false) return;
            }

            OpenedProject.ProjectSaveAsAsync(newProjectPath, string.IsNullOrEmpty(ProjectNameToSaveAs) ? null : ProjectNameToSaveAs);
        }

        /// <summary>
        /// After the close, OpenedProject is set to null. UpdateDisplayName then reads it, and the
        /// lazy getter creates a fresh empty container for the window.
        /// </summary>
        public void ProjectCloseClicked(bool alwaysClose = false)
        {
            if (alwaysClose)
            {
                this.CloseItemAsync(OpenedProject);
            }
            else
            {
                DeactivateItemAsync(OpenedProject, close: true);
            }

            OpenedProject = null;
            UpdateDisplayName();

            NotifyOfPropertyChange(() => ProjectsToOpen);
            NotifyOfPropertyChange(() => IsBralemexProjectConfiguration);
            NotifyOfPropertyChange(() => IsProjectAvailable);
            NotifyOfPropertyChange(() => IsProjectAvailableAndIsPortalActive);
            NotifyOfPropertyChange(() => IsProjectAvailableAndHasChanges);
            NotifyOfPropertyChange(() => HasChanges);
            NotifyOfPropertyChange(() => IsProjectUsed);
            NotifyOfPropertyChange(() => IsCanSaveAs);
        }

        public void ProjectHelpClicked()
        {
            new StuffService().OpenHelp(ConfigurationProfile);
        }

        /// <summary>
        /// The question lists the selected file names one per line, framed by two line breaks on
        /// each side. After a Yes, each selected project is deleted and announced. The first
        /// exception stops the remaining deletions and shows its full text, and the lists are
        /// refreshed only when every deletion succeeded.
        /// </summary>
        public void DeleteProject()
        {
            var selectedItems = "";
            foreach (ProjectItem selectedProject in ProjectsToOpen.Where(p => p.IsSelected))
            {
                if (selectedItems.Length > 0)
                {
                    selectedItems += Environment.NewLine;
                }
                selectedItems += System.IO.Path.GetFileName(selectedProject?.ProjectPath);
            }
            selectedItems = Environment.NewLine + Environment.NewLine + selectedItems + Environment.NewLine + Environment.NewLine;
            bool? deleteConfirmed = MessageDialogService.ShowDialogByMessage(MessageDialogType.YesNo,
                                string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("OPEN_PROJECT_DELETE_QUESTION_MESSAGE"), selectedItems));
            if (deleteConfirmed == true)
            {
                try
                {
                    foreach (ProjectItem selectedProject in ProjectsToOpen.Where(p => p.IsSelected))
                    {
                        string projectPath = selectedProject?.ProjectPath;
                        ShellManagerService.DeleteProject(projectPath);
                        DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.ProjectItemListChanged));
                        NotificationService.ShowNotificationByMessage(
                               NotificationType.Info,
                               string.Format(Globalisation.Helper.GlobalisationHelper
                                                     .LocaliseString("OPEN_PROJECT_DELETE_QUESTION_SUCCESSFULLY"), System.IO.Path.GetFileName(projectPath)));
                    }
                    RefreshOpenedProjects();
                    RefreshActiveProjects();
                    RefreshInactiveProjects();
                }
                catch (Exception e)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, e.ToString());
                }
            }
        }

        /// <summary>
        /// Adapts the aggregator's asynchronous interface to the synchronous Handle and returns a
        /// completed task.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Events.Event message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        /// <summary>
        /// Dispatches on EventType through independent if-blocks, so one message can trigger
        /// several blocks; ProjectItemSelectionChanged, for example, runs two of them.
        /// </summary>
        public void Handle(Events.Event message)
        {
            // A selection change from this window's own tree leaves common-ground mode, clearing
            // the shared list of opened projects, and returns the user to the Open tab.
            if (message.EventType == EventType.ProjectItemSelectionChanged && 
                OpenedProject != null && OpenedProject.LoadingTreeview != null && 
                message.ProjectConfiguration == OpenedProject.LoadingTreeview.ProjectConfig)
            {
                var currentProject = OpenedProject;

                if (IsEditAllCommonGroundElementsProject)
                {
                    currentProject.AbsolutePath = null;
                    ShellManagerService.CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService.OpenedProjects.Clear();
                    IsEditAllCommonGroundElementsProject = false;
                }
                IsApplicationMenuOpened = true;
                RefreshOpenedProjects();
                Execute.BeginOnUIThread(() =>
                {
                    SelecteMenuItemIndex = APPLICATION_MENU_INDEX_OPEN;
                });
            }

            if (message.EventType == EventType.RibbonBarMenuLock)
            {
                // A lock applies when the message targets this project's active item or its tree.
                // An unlock also accepts a message without a configuration, so a null
                // configuration unlocks every window that receives it.
                if (message?.ProjectConfiguration == OpenedProject?.ActiveItemProjectConfiguration || message?.ProjectConfiguration == OpenedProject.LoadingTreeview?.ProjectConfig)
                {
                    IsRibbonMenuEnabled = false;
                }
            }

            if (message.EventType == EventType.RibbonBarMenuUnlock)
            {
                if (message?.ProjectConfiguration == OpenedProject?.ActiveItemProjectConfiguration || message?.ProjectConfiguration == OpenedProject.LoadingTreeview?.ProjectConfig || message?.ProjectConfiguration == null)
                {
                    IsRibbonMenuEnabled = true;
                }
            }

            if (message.EventType == EventType.PortalActiveChanged)
            {
                NotifyOfPropertyChange(() => IsPortalActive);
                NotifyOfPropertyChange(() => IsProjectAvailableAndIsPortalActive);
            }

            // The Select...Tab messages act only in the window whose project sent them.
            if (message.EventType == EventType.SelectProjectSettingsTab && message.ProjectViewModel == OpenedProject)
            {
                IsApplicationMenuOpened = true;
                SelecteMenuItemIndex = APPLICATION_MENU_INDEX_SETTINGS;
            }

            if (message.EventType == EventType.SelectEditProjectTab && message.ProjectViewModel == OpenedProject)
            {
                IsEditProjectTabSelected = true;
            }

            if (message.EventType == EventType.SelectPortalManagementTab && message.ProjectViewModel == OpenedProject)
            {
                IsApplicationMenuOpened = true;
                SelecteMenuItemIndex = APPLICATION_MENU_INDEX_PORTALS;
            }

            // A portal-wizard request selects tab 9, the constant named
            // NAVIGATION_TO_CREATE_APPLICATION_PROFILE_WIZARD.
            if (message.EventType == EventType.SelectCreateNewPortalWizardTab && message.ProjectViewModel == OpenedProject)
            {
                IsApplicationMenuOpened = true;
                SelecteMenuItemIndex = NAVIGATION_TO_CREATE_APPLICATION_PROFILE_WIZARD;
            }

            if (message.EventType == EventType.SelectProjectActivationDeactivationApplicationMenu && message.ProjectViewModel == OpenedProject)
            {
                IsApplicationMenuOpened = true;
                SelecteMenuItemIndex = APPLICATION_MENU_INDEX_PROJECT_ACTIVATION_DEACTIVATION;
            }

            if (message.EventType == EventType.ProjectItemSelectionChanged)
            {
                UpdateDisplayName();
                NotifyOfPropertyChange(() => ProjectsToOpen);
                NotifyOfPropertyChange(() => IsBralemexProjectConfiguration);
                NotifyOfPropertyChange(() => IsProjectAvailable);
                NotifyOfPropertyChange(() => IsProjectAvailableAndIsPortalActive);
                NotifyOfPropertyChange(() => IsProjectAvailableAndHasChanges);
                NotifyOfPropertyChange(() => HasChanges);
                NotifyOfPropertyChange(() => IsProjectUsed);
                NotifyOfPropertyChange(() => IsCanSaveAs);
            }

            // When this project's tree is saved, its change flag is cleared and the title rebuilt.
            // The tree view is refreshed with false before and true after the settings broadcast.
            if (message.EventType == EventType.ProjectSaveSuccessfull && OpenedProject != null && OpenedProject.LoadingTreeview != null && message.ProjectConfiguration == OpenedProject.LoadingTreeview.ProjectConfig)
            {
                if (OpenedProject.LoadingTreeview != null)
                {
                    OpenedProject.LoadingTreeview.HasChanges = false;
                }
                UpdateDisplayName();
                DispatcherHelper.DoRefreshOnTreeview(_EventAggregator, false);
                DispatcherHelper.PublishOnUiThreadSupportTesting(_EventAggregator, new Events.Event(EventType.AssistantListViewUpdate));
                DispatcherHelper.DoRefreshOnTreeview(_EventAggregator, true);
            }
            // A saved configuration may be a special configuration loaded in this window. Matching
            // ones lose their change flag, and the title is rebuilt once per match.
            if (message.EventType == EventType.ProjectSaveSuccessfull && OpenedProject != null)
            {
                OpenedProject.ProjectService.SpecialConfigurationManager.GetLoadedSpecialConfigurations(WindowId)
                .Where(x => x.ProjectConfig == message.ProjectConfiguration).ToList().ForEach(e =>
                {
                    e.HasChanges = false;
                    UpdateDisplayName();
                });
                NotifyOfPropertyChange(() => HasChanges);
            }

            if (message.EventType == EventType.ProjectIsEdited)
            {
                NotifyOfPropertyChange(() => IsProjectAvailableAndHasChanges);
                NotifyOfPropertyChange(() => HasChanges);
                UpdateDisplayName();
            }
            if (message.EventType == EventType.SpecialConfigurationSaveSuccessful)
            {
                NotifyOfPropertyChange(() => HasChanges);
            }
            if (message.EventType == EventType.ProjectItemTreeUpdated)
            {
                NotifyOfPropertyChange(() => IsProjectUsed);
                NotifyOfPropertyChange(() => IsCanSaveAs);
                UpdateDisplayName();
            }
            // published by ProjectService once a project's loading has finished
            if (message.EventType == EventType.ProjectOpen)
            {
                UpdateDisplayName();
                if (OpenedProject.LoadingTreeview != null)
                {
                    Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, OpenedProject.LoadingTreeview.ProjectConfig, true);
                    NotifyOfPropertyChange(() => IsBralemexProjectConfiguration);
                    NotifyOfPropertyChange(() => IsProjectAvailableAndIsPortalActive);
                    NotifyOfPropertyChange(() => IsProjectAvailableAndHasChanges);
                    NotifyOfPropertyChange(() => IsProjectUsed);
                    NotifyOfPropertyChange(() => IsCanSaveAs);
                    NotifyOfPropertyChange(() => IsProjectAvailable);
                    NotifyOfPropertyChange(() => HasChanges);
                }
            }

            // A broadcast refresh of all menu and settings bindings. Notifying
            // ApplicationSettingsWOProjectPath makes a bound view run its getter again, so a
            // settings change can also re-check the project directory.
            if (message.EventType == EventType.AssistantListViewUpdate)
            {
                NotifyOfPropertyChange(() => ProjectsOpened);
                NotifyOfPropertyChange(() => RecentProjectsToOpen);
                NotifyOfPropertyChange(() => ProjectsToSave);
                NotifyOfPropertyChange(() => IsWoAdminPasswordEmpty);
                NotifyOfPropertyChange(() => ProjectsToOpen);

                NotifyOfPropertyChange(() => ApplicationSettingsWOProjectPath);
                NotifyOfPropertyChange(() => ApplicationSettingsLanguage);
                NotifyOfPropertyChange(() => ApplicationSettingsProjectLanguage);
                NotifyOfPropertyChange(() => IsApplicationSettingsHttpEnabled);
                NotifyOfPropertyChange(() => IsApplicationSettingsLogRestHttpResponsesEnabled);
                NotifyOfPropertyChange(() => IsApplicationSettingsDebugMode);
                NotifyOfPropertyChange(() => IsApplicationSettingsUMOpenAdminWebSimpleMenu);
                NotifyOfPropertyChange(() => ApplicationSettingsFilterTextMinimumLengthExpand);
                NotifyOfPropertyChange(() => ApplicationSettingsMobilePlusProjectPath);
                NotifyOfPropertyChange(() => ApplicationSettingsPlanningInformationPath);
                NotifyOfPropertyChange(() => IsApplicationSettingsUseTechnicalFieldNameInsteadAlias);
                NotifyOfPropertyChange(() => ApplicationSettingsWOUrl);
                NotifyOfPropertyChange(() => ApplicationSettingsWoUMAWUrl);
                NotifyOfPropertyChange(() => XsdVersionNumber);
                NotifyOfPropertyChange(() => IsSchema10402OrNewer);
                NotifyOfPropertyChange(() => IsSchema105OrNewer);

                NotifyOfPropertyChange(() => ConfigurationProfileNames);
                NotifyOfPropertyChange(() => SelectedConfigurationProfileName);
                NotifyOfPropertyChange(() => IsInDebugMode);
                NotifyOfPropertyChange(() => IsInDebugModeSchemaLoaded);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClient);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientServerManager);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientServerManagerFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientRestApi);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientRestApiFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientDiscovery);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeOutWCFClientDiscoveryFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsBroadcastWCFClient);
                NotifyOfPropertyChange(() => ApplicationSettingsBroadcastWCFClientFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshCheckWebOffice);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshCheckWebOfficeFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorMap);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorMapFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorPro);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorProFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpService);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpServiceFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpServiceServices);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpServiceServicesFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueue);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshArcMapConnectorHttpServiceKeepInQueueFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDs);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshEnforceLoadWcfConnectedServiceIDsFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshWCFClientConnectedMap);
                NotifyOfPropertyChange(() => ApplicationSettingsRefreshWCFClientConnectedMapFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeoutWCFClientConnectedMap);
                NotifyOfPropertyChange(() => ApplicationSettingsTimeoutWCFClientConnectedMapFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsIntervalWcfIdleAfterNoRenewServices);
                NotifyOfPropertyChange(() => ApplicationSettingsIntervalWcfIdleAfterNoRenewServicesFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsIntervalXmlValidationAgainstXsd);
                NotifyOfPropertyChange(() => ApplicationSettingsIntervalXmlValidationAgainstXsdFontStyle);
                NotifyOfPropertyChange(() => ApplicationSettingsIsIdleTime);
                NotifyOfPropertyChange(() => ApplicationSettingsIsIdleTimeFontStyle);
                NotifyOfPropertyChange(() => EnableMultiEdit);
                NotifyOfPropertyChange(() => EnableMultiEditFontStyle);

                // The user-management settings model refreshes its own properties as part of the
                // same broadcast.
                UmdbSettingsViewModel.Model.UpdateProperties();
            }

            if (message.EventType == EventType.CheckAllProjectsOpenApplicationConfiguration)
            {
                OpenedProject?.RibbonWOMenuShowApplicationConfiguration();
            }

            if (message.EventType == EventType.ProjectItemListChanged)
            {
                NotifyOfPropertyChange(() => ProjectsToOpen);
                NotifyOfPropertyChange(() => ProjectsToSave);
                NotifyOfPropertyChange(() => RecentProjectsToOpen);
                NotifyOfPropertyChange(() => ProjectsOpened);
            }
        }
        

        public System.Threading.Tasks.Task HandleAsync(Shared.Event.Event<string> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        /// <summary>
        /// String events carry a project path in Data. Only SelectNotificationApplicationMenu opens
        /// the path as a common-ground project, which skips the already-opened check.
        /// </summary>
        public void Handle(Shared.Event.Event<string> message)
        {
            if (message.EventType == EventType.SelectOpenFileInnerApplicationMenu)
            {
                OpenProject(message.Data);
            }

            if (message.EventType == EventType.SelectNotificationApplicationMenu)
            {
                OpenProject(message.Data, false, false, true);
            }

            // "open this project" of the check-all-projects list and of the common-ground project list
            if (message.EventType == EventType.CheckAllProjectsOpenProject || message.EventType == EventType.StartProjectLoading)
            {
                OpenProject(message.Data);
            }
        }

        public ICommand SaveProjectCommand { get; set; }

        /// <summary>
        /// An explicit interface member that forwards to Caliburn's NotifyOfPropertyChange, so code
        /// holding this view model through IPropertyChangedLamda can raise its notifications.
        /// </summary>
        void IPropertyChangedLamda.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(property);
        }
    }
}

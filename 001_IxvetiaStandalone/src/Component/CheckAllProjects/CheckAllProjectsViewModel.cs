/*
 * Drives the check-all-projects dialog. Reset stores a fresh lock-decision id and the owning
 * ProjectViewModel. LoadProjects then fills Projects from the configured project path, copies
 * those entries into ProjectsFiltered, and hands Projects to LoadProjectService on a worker task,
 * which sets each entry's status. The IsLoading and IsSaving flags, together with those statuses,
 * feed the enable properties for the repair and save actions. RepairProjects and
 * SaveAllProjectsToUmdb each pass a filtered snapshot of Projects to SaveOrRepairProjectService on
 * a background task. Opening a project, another ribbon action, a new project or closing an XML
 * file clears the lists and closes the screen.
 */
using System;
using ILog = log4net.ILog;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Unity;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.Standalone.Component.CheckAllProjects.Model;
using Ixvetia.Standalone.Component.CheckAllProjects.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Helper;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Ixvetia.Shared.Helper;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.CheckAllProjects
{
    public class CheckAllProjectsViewModel : GlobalisedScreen, IHandle<Shared.Event.BaseEvent>, IHandle<Shared.Event.Event<IBaseRibbonAction>>
    {
        // Logging
        private readonly ILog _Logger = new DefaultLoggerAdapter<CheckAllProjectsViewModel>();

        /// <summary>
        /// Holds every entry the loader works on, including the application configuration entry at
        /// index 0 when a path for it is configured; the enable properties and the repair and save
        /// lists all read this collection.
        /// </summary>
        public ObservableCollection<ProjectToCheck> Projects { get; } = new ObservableCollection<ProjectToCheck>();

        /// <summary>
        /// Filled once with the project entries before the application configuration entry is
        /// inserted into Projects, so that entry is held only in Projects.
        /// </summary>
        public ObservableCollection<ProjectToCheck> ProjectsFiltered { get; } = new ObservableCollection<ProjectToCheck>();

        /// <summary>
        /// It is -1 until Reset sets it to the current Unix time in milliseconds. The same value
        /// goes to FileLockHelper both while loading and in OpenProject, so one showing of the
        /// dialog shares its lock decisions.
        /// </summary>
        private long _RememberDecisionId = -1; // Used to remember locked Project decisions for a single test execution

        #region Dependency Properties

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public IXmlElementHistoryService XmlElementHistoryService { get; set; }

        #endregion

        #region Bound properties

        /// <summary>
        /// Public backing field; assigning it directly skips the change notifications that the
        /// IsLoading setter raises.
        /// </summary>
        public bool _IsLoading = false;
        public bool IsLoading
        {
            get => _IsLoading;
            // Also notifies the derived enable properties, because they are computed from this
            // flag and the view would otherwise keep stale values.
            set
            {
                _IsLoading = value;
                NotifyOfPropertyChange(() => IsLoading);
                NotifyOfPropertyChange(() => IsCanSave);
                NotifyOfPropertyChange(() => IsNotLoadingAndCanSave);
            }
        }

        public bool _IsSaving = false;
        public bool IsSaving
        {
            get => _IsSaving;
            set
            {
                _IsSaving = value;
                NotifyOfPropertyChange(() => IsSaving);
                NotifyOfPropertyChange(() => IsCanSave);
                NotifyOfPropertyChange(() => IsNotLoadingAndCanSave);
                NotifyOfPropertyChange(() => IsNotLoadingAndCanSaveUmdb);
            }
        }

        /// <summary>
        /// True only when neither flag is set, no entry is still LOADING, and at least one entry is
        /// MUST_BE_TRANSFORMED; an empty Projects gives false because Any finds nothing.
        /// </summary>
        public bool IsCanSave // is loaded and has projects to repair in database
        {
            get
            {
                if(IsLoading == false && IsSaving == false)
                {
                    if(Projects.All(p => p.Status != StatusEnum.LOADING))
                    {
                        if(Projects.Any(p => p.Status == StatusEnum.MUST_BE_TRANSFORMED))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// IsCanSave already requires IsLoading to be false, so this yields the same value as
        /// IsCanSave.
        /// </summary>
        public bool IsNotLoadingAndCanSave => IsCanSave && !IsLoading;
        
        /// <summary>
        /// Enables save-to-UMDB when no load or save is running, the user management adapter
        /// reports running for the injected service, no entry is LOADING, and at least one entry is
        /// not ERROR. Unlike IsCanSave, OK or LOCKED entries are enough.
        /// </summary>
        public bool IsNotLoadingAndCanSaveUmdb
        {
            get
            {
                if(IsLoading == false && IsSaving == false)
                {
                    if(new UserManagementProjectAdapter().IsRunning(UserManagementService))
                    {
                        if (Projects.All(p => p.Status != StatusEnum.LOADING))
                        {
                            if (Projects.Any(p => p.Status != StatusEnum.ERROR))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }


        public ProjectViewModel ProjectViewModel { get; private set; }

        #endregion

        /// <summary>
        /// Subscribes on the publishing thread, so the Handle methods run on whichever thread
        /// published the event.
        /// </summary>
        public CheckAllProjectsViewModel(IEventAggregator eventAggregator)
        {
            eventAggregator.SubscribeOnPublishedThread(this);
        }

        #region Caliburn.Micro - Screen Events

        /// <summary>
        /// A new timestamp gives each showing its own lock-decision id before loading starts.
        /// </summary>
        public void Reset(ProjectViewModel viewModel)
        {
            _RememberDecisionId = TimeHelper.ToUnixTimestampMs();

            ProjectViewModel = viewModel;
            LoadProjects();
        }

        /// <summary>
        /// The synchronous part runs on the caller's thread: it marks the screen and window busy,
        /// rebuilds both lists with every entry starting as LOADING, and starts the check.
        /// LoadProjectService ends IsLoading and the busy state when it finishes.
        /// </summary>
        public void LoadProjects()
        {
            IsLoading = true;

            DispatcherHelper.SetWindowBusyState(busy: true);

            NotifyOfPropertyChange(() => IsNotLoadingAndCanSave);
            NotifyOfPropertyChange(() => IsNotLoadingAndCanSaveUmdb);
            NotifyOfPropertyChange(() => IsCanSave);

            // Cleared first so that a repeated call does not duplicate entries.
            Projects.Clear();
            ProjectsFiltered.Clear();

            ProjectConfigurationDatabase.GetProjectsToOpen(ConfigurationProfile.WOProjectPath).ForEach(p =>
            {
                Projects.Add(new ProjectToCheck(p, false));
            });

            Projects.ToList().ForEach(p =>
            {
                ProjectsFiltered.Add(p);
            });

            // Add Application Configuration storage path for transformation
            if(!string.IsNullOrEmpty(ConfigurationProfile.WOApplicationConfigurationPath))
            {
                Projects.Insert(0, new ProjectToCheck(ConfigurationProfile.WOApplicationConfigurationPath, true));
            }

            // The check runs off the UI thread, so LoadProjects returns before any status is
            // known.
            Task.Run(() =>
            {
                // XML element history is switched off while the whole batch is loaded and
                // transformed, and switched back on after the service returns.
                XmlElementHistoryService.IsActive = false;

                // A profile without an application configuration, or whose file is missing, has no tree for it
                // (GetApplicationConfigTreeView returns null): the projects are checked without it.
                new LoadProjectService().LoadProjects(this, NotificationService, MessageDialogService, ConfigurationProfile, ProjectConfigurationDatabase, Projects, ProjectViewModel.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView()?.Database, _RememberDecisionId);

                XmlElementHistoryService.IsActive = true;
            });
        }

        /// <summary>
        /// Stops with an error notification when user management is not running. Otherwise it
        /// snapshots, on the calling thread, every loaded entry that is neither ERROR nor LOCKED
        /// (OK entries included) and passes them to the repair-and-save service on a worker task.
        /// </summary>
        public void SaveAllProjectsToUmdb()
        {
            if(new UserManagementProjectAdapter().IsRunning(UserManagementService) == false)
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "USERMANAGMENT_NOT_CONNECTED");
                return;
            }

            var needsToBeSaved = this.Projects.Where(p => p.ProjectConfiguration != null).Where(p => p.Status != StatusEnum.ERROR && p.Status != StatusEnum.LOCKED).ToList();
            
            Task.Run(() =>
            {
                new SaveOrRepairProjectService().RepairProjectAndSaveToUmdb(NotificationService, ConfigurationProfile, UserManagementService, Projects, needsToBeSaved);
            });
        }

        public void RepairProjects()
        {
            // Takes only loaded MUST_BE_TRANSFORMED entries, and does so before the task starts,
            // so later status changes do not alter this run.
            var needsToBeConverted = this.Projects.Where(p => p.ProjectConfiguration != null).Where(p => p.Status == StatusEnum.MUST_BE_TRANSFORMED).ToList();

            Task.Run(() =>
            {
                // A second request while a repair is running does nothing; while IsSaving is set,
                // IsCanSave and both enable properties are false.
                if(IsSaving)
                {
                    return;
                }

                // IsSaving is released even if the service throws, so both save actions are
                // enabled again.
                IsSaving = true;
                try
                {
                    new SaveOrRepairProjectService().RepairProjectAndSaveToUmdb(NotificationService, ConfigurationProfile, UserManagementService, Projects, needsToBeConverted);
                }
                finally
                {
                    IsSaving = false;
                }
            });
        }

        public void Cancel()
        {
            // Ends the loading and busy state before closing, because a running check would
            // otherwise leave the window busy.
            Projects.Clear();
            IsLoading = false;

            DispatcherHelper.SetWindowBusyState(busy: false);

            TryCloseAsync(true);
        }

        public void OpenProject(ProjectToCheck projectToOpen)
        {
            // The file is made writable and an open event is published only when TryLockFile
            // returns true. The application configuration entry sends an event without a path,
            // while other entries send their file path, and the dialog then closes.
            if(FileLockHelper.TryLockFile(MessageDialogService, projectToOpen.ProjectConfiguration, rememberDecisionId: this._RememberDecisionId))
            {
                FileHelper.TrySetFileNotReadOnly(projectToOpen.FilePath);

                if (projectToOpen.IsApplicationConfiguration)
                {
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Events.Event(EventType.CheckAllProjectsOpenApplicationConfiguration));
                }
                else
                {
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Shared.Event.Event<string>(projectToOpen.FilePath, EventType.CheckAllProjectsOpenProject));
                }

                Close();
            }
        }

        private void Close()
        {
            // Runs on the UI thread because it clears collections the view is bound to. The call
            // is not awaited, so Close returns before the screen has closed.
            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                this.Projects.Clear();
                this.ProjectsFiltered.Clear();

                TryCloseAsync(true);
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the event synchronously and returns an already completed task.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Shared.Event.BaseEvent message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        public void Handle(Shared.Event.BaseEvent message)
        {
            // Closes the dialog when a new project is created or an XML file is closed.
            if (message.EventType == EventType.NewProject || message.EventType == EventType.CloseXmlFile)
            {
                Close();
            }
        }

        public System.Threading.Tasks.Task HandleAsync(Shared.Event.Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        public void Handle(Shared.Event.Event<IBaseRibbonAction> message)
        {
            if (message.EventType == EventType.RibbonActionPerformed)
            {
                // Any performed ribbon action other than showing this dialog closes it; the show
                // action itself leaves it open.
                bool isCheckAllProjects = message.Data is RibbonActionShowCheckAllProjects;
                if (!isCheckAllProjects)
                {
                    Close();
                }
            }
        }

        #endregion

    }

}

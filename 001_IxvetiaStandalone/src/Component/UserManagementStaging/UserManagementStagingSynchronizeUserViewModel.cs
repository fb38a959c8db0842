/*
 * View model of a screen where the user picks a staging profile, a production profile and the user
 * fields to copy, then starts a user synchronisation between the two profiles. Profile choices are
 * saved through UserManagementStagingSynchronizeUserPersistService whenever they change and are
 * restored in Reset. The two password flags are read and written through that service on every
 * access, while the other field flags exist only in memory. Synchronise closes the screen,
 * switches the project view to a log feedback view and runs
 * UserManagementProjectAdapter.SynchroniseUsers through it, reporting failures as notifications.
 * Ribbon events for user-management staging close the screen unless the action is user
 * synchronisation.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Caliburn.Micro;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    public class UserManagementStagingSynchronizeUserViewModel : GlobalisedScreen, IHandle<Event<IBaseRibbonAction>>
    {
        #region Dependencies

        /// <summary>
        /// Unity injects these after construction. UserManagementService goes to the adapter and
        /// NotificationService reports errors in Synchronise, so both must be set before
        /// Synchronise runs.
        /// </summary>
        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        #endregion

        public IEventAggregator EventAggregator { get; }


        /// <summary>
        /// There is no backing field: every read asks the persist service anew and every write is
        /// handed to it at once, so the value never comes from this instance.
        /// </summary>
        public bool IsSynchronisedPassword
        {
            get
            {
                return new UserManagementStagingSynchronizeUserPersistService().LoadIsSynchronisedPassword();
            }
            set
            {
                new UserManagementStagingSynchronizeUserPersistService().PersistIsSynchronisedPassword(value);
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }

        public bool IsSynchronisedPasswordExpiration
        {
            get
            {
                return new UserManagementStagingSynchronizeUserPersistService().LoadIsSynchronisedPasswordExpiration();
            }
            set
            {
                new UserManagementStagingSynchronizeUserPersistService().PersistIsSynchronisedPasswordExpiration(value);
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }

        /// <summary>
        /// The six contact and name flags are plain fields that start false on each new instance,
        /// and each set raises IsSynchronisable so bindings re-evaluate.
        /// </summary>
        private bool _IsSynchronisedLastname;
        public bool IsSynchronisedLastname
        {
            get { return _IsSynchronisedLastname; }
            set
            {
                _IsSynchronisedLastname = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        private bool _IsSynchronisedFirstname;
        public bool IsSynchronisedFirstname
        {
            get { return _IsSynchronisedFirstname; }
            set
            {
                _IsSynchronisedFirstname = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        private bool _IsSynchronisedEmail;
        public bool IsSynchronisedEmail
        {
            get { return _IsSynchronisedEmail; }
            set
            {
                _IsSynchronisedEmail = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        private bool _IsSynchronisedFax;
        public bool IsSynchronisedFax
        {
            get { return _IsSynchronisedFax; }
            set
            {
                _IsSynchronisedFax = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        private bool _IsSynchronisedPhone;
        public bool IsSynchronisedPhone
        {
            get { return _IsSynchronisedPhone; }
            set
            {
                _IsSynchronisedPhone = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        private bool _IsSynchronisedCellphone;
        public bool IsSynchronisedCellphone
        {
            get { return _IsSynchronisedCellphone; }
            set
            {
                _IsSynchronisedCellphone = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }

        }

        public ObservableCollection<ConfigurationProfile> AvailableProfiles { get; } = new ObservableCollection<ConfigurationProfile>();

        private ConfigurationProfile _SelectedConfigurationProfileStaging;
        private ConfigurationProfile _SelectedConfigurationProfileProduction;

        /// <summary>
        /// This value is passed to SynchroniseUsers. ExecuteAction sets it back to true after each
        /// run, so turning it off affects only one synchronisation.
        /// </summary>
        public bool MakeDump { get; set; } = true;

        public UserManagementStagingSynchronizeUserViewModel(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            // Subscribing here routes ribbon events to HandleAsync on the thread that publishes
            // them.
            EventAggregator.SubscribeOnPublishedThread(this);
        }

        public ConfigurationProfile SelectedConfigurationProfileStaging
        {
            get
            {
                return _SelectedConfigurationProfileStaging;
            }
            // Choosing the profile whose Name is already the production choice clears production;
            // for example, production "Test" followed by staging "Test" leaves production null.
            // The value != null check keeps a null staging from clearing a production that is null
            // or has a null Name. All three notifications fire because either selection may have
            // changed.
            set
            {
                _SelectedConfigurationProfileStaging = value;
                if (_SelectedConfigurationProfileStaging?.Name == SelectedConfigurationProfileProduction?.Name && value != null)
                {
                    this.SelectedConfigurationProfileProduction = null;
                }
                new UserManagementStagingSynchronizeUserPersistService().PersistSelectedConfigurationProfileStaging(_SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => this.SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => IsSynchronisable);
                NotifyOfPropertyChange(() => this.SelectedConfigurationProfileProduction);
            }
        }

        public ConfigurationProfile SelectedConfigurationProfileProduction
        {
            get
            {
                return _SelectedConfigurationProfileProduction;
            }
            set
            {
                // Mirrors the staging setter: setting production to the staging profile's Name
                // clears staging.
                _SelectedConfigurationProfileProduction = value;
                if (this.SelectedConfigurationProfileStaging?.Name == _SelectedConfigurationProfileProduction?.Name && value != null)
                {
                    this.SelectedConfigurationProfileStaging = null;
                }
                new UserManagementStagingSynchronizeUserPersistService().PersistSelectedConfigurationProfileProduction(_SelectedConfigurationProfileProduction);
                NotifyOfPropertyChange(() => this.SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => IsSynchronisable);
                NotifyOfPropertyChange(() => this.SelectedConfigurationProfileProduction);
            }
        }

        /// <summary>
        /// Compares ToString text rather than Name, so two profiles count as the same whenever
        /// their ToString output matches.
        /// </summary>
        public bool IsSynchronisable
        {
            get
            {
                return SelectedConfigurationProfileStaging != null && SelectedConfigurationProfileProduction != null && !SelectedConfigurationProfileStaging.ToString().Equals(SelectedConfigurationProfileProduction.ToString());
            }
        }

        public ProjectViewModel ProjectViewModel { get; private set; }



        /// <summary>
        /// Rebuilds the profile list from the configured profile names, then restores the saved
        /// choices by Name; a saved name that matches no profile selects null. Production is
        /// restored before staging, so if both saved names are equal, the staging setter clears
        /// production again. Both restores go through the setters and so save the choice again.
        /// </summary>
        public void Reset(ProjectViewModel viewModel)
        {
            ProjectViewModel = viewModel;

            AvailableProfiles.Clear();
            Configuration.ConfigurationProfiles.Select(c => Configuration.GetProfileByName(c)).ToList().ForEach((p) =>
            {
                AvailableProfiles.Add(p);
            });
            this.SelectedConfigurationProfileProduction = AvailableProfiles.FirstOrDefault(a => string.Equals(a?.Name, new UserManagementStagingSynchronizeUserPersistService().LoadSelectedConfigurationProfileProduction()?.Name));

            this.SelectedConfigurationProfileStaging = AvailableProfiles.FirstOrDefault(a => string.Equals(a?.Name, new UserManagementStagingSynchronizeUserPersistService().LoadSelectedConfigurationProfileStaging()?.Name));
        }

        public void Synchronise()
        {
            // Throws GuiException if either profile is missing or both are the same object.
            if (SelectedConfigurationProfileStaging == null || SelectedConfigurationProfileProduction == null || SelectedConfigurationProfileStaging == SelectedConfigurationProfileProduction)
            {
                throw new GuiException("Selected profiles are null or equals. This should never happen.");
            }

            // The close request is not awaited, and the rest of the method runs straight away.
            TryCloseAsync();

            //Feedback functionality
            try
            {
                var viewModelToUse = ProjectViewModel.ProjectService
                    .LogFeedbackControlViewModel;

                // Activating null first deactivates the current item before the feedback view is
                // activated. ExecuteAction is started without waiting. Its continuation runs only
                // if the task faults, runs on the UI synchronization context and shows the
                // innermost exception. The feedback view is activated while the task may still be
                // running.
                ProjectViewModel.ActivateItemAsync(null);
                ExecuteAction(ProjectViewModel, viewModelToUse).ContinueWith(t => NotificationService.ShowNotificationByException(NotificationType.Error, t.Exception.GetBaseException()),
                    System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                ProjectViewModel.ActivateItemAsync(viewModelToUse);
            }
            catch (Exception exception)
            {
                // Catches only exceptions thrown while starting the run; failures inside the
                // running task reach the continuation above.
                NotificationService.ShowNotificationByException(NotificationType.Error, exception);
            }
        }

        /// <summary>
        /// The delegate given to ResetAsync marks the window busy, then runs SynchroniseUsers with
        /// both profiles, all eight field flags, the feedback view's StatusChanged callback and
        /// MakeDump. It clears the busy state in finally, even when the call throws. The predicate
        /// passed last is true only for RibbonActionRecoverUmdb actions.
        /// </summary>
        private async Task ExecuteAction(ProjectViewModel viewModel, LogFeedbackControlViewModel viewModelToUse)
        {
            await viewModelToUse.ResetAsync(new AssistantFunctionService(viewModel), viewModel.LoadingTreeview?.ProjectConfig, () =>
            {
                DispatcherHelper.SetWindowBusyState(true);

                try
                {
                    return new UserManagementProjectAdapter().SynchroniseUsers(UserManagementService, this.SelectedConfigurationProfileStaging, this.SelectedConfigurationProfileProduction, this.IsSynchronisedPassword, this.IsSynchronisedPasswordExpiration, this.IsSynchronisedLastname, this.IsSynchronisedFirstname, this.IsSynchronisedEmail, this.IsSynchronisedFax, this.IsSynchronisedPhone, this.IsSynchronisedCellphone, viewModelToUse.StatusChanged, MakeDump);
                }
                finally
                {
                    DispatcherHelper.SetWindowBusyState(false);
                }

            }, GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_SYNCHRONISE"), (ribbonAction => ribbonAction is RibbonActionRecoverUmdb));
            if (!MakeDump)
            {
                MakeDump = true;
            }
        }

        /// <summary>
        /// Method that handles message from ribbonbar
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        /// <summary>
        /// Ignores events of any other type. For a user-management staging event, the screen closes
        /// unless the action is RibbonActionSynchroniseUserUmdb, which leaves it open.
        /// </summary>
        public void Handle(Event<IBaseRibbonAction> message)
        {
            if (message.EventType != EventType.UserManagementStaging)
            {
                return;
            }

            if (!(message.Data is RibbonActionSynchroniseUserUmdb))
            {
                TryCloseAsync();
            }
        }
    }
}

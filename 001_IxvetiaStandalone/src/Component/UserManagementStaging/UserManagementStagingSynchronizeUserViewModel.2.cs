/*
 * Drives a dialog that copies user data from a staging configuration profile to a production one.
 * Some flags are kept on the instance; the password and password-expiration flags and the two
 * selected profiles are read from and written to
 * UserManagementStagingSynchronizeUserPersistService, so they carry over between dialog sessions.
 * Reset fills the profile list and restores the saved selection, and Synchronise closes the dialog
 * and runs the copy through the project's log feedback view. Handle closes the dialog when another
 * ribbon action's worker finishes.
 */
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
using Ixvetia.UmDb.Stage;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    public class UserManagementStagingSynchronizeUserViewModel : GlobalisedScreen, IHandle<Event<IBaseRibbonAction>>
    {
        [Unity.Dependency]
        protected UserManagementService UserManagementService { get; set; }

        [Unity.Dependency]
        protected INotificationService NotificationService { get; set; }

        public IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Not backed by a field: every get reads the stored value and every set writes it, so the
        /// value survives the view model.
        /// </summary>
        public bool IsSynchronisedPassword
        {
            get => new UserManagementStagingSynchronizeUserPersistService().LoadIsSynchronisedPassword();
            set
            {
                new UserManagementStagingSynchronizeUserPersistService().PersistIsSynchronisedPassword(value);
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }

        public bool IsSynchronisedPasswordExpiration
        {
            get => new UserManagementStagingSynchronizeUserPersistService().LoadIsSynchronisedPasswordExpiration();
            set
            {
                new UserManagementStagingSynchronizeUserPersistService().PersistIsSynchronisedPasswordExpiration(value);
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }

        /// <summary>
        /// Kept only in memory, so this flag and the other contact-field flags start as false for
        /// each new instance.
        /// </summary>
        public bool IsSynchronisedLastname
        {
            get => _IsSynchronisedLastname;
            set
            {
                _IsSynchronisedLastname = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedLastname; 

        public bool IsSynchronisedFirstname
        {
            get => _IsSynchronisedFirstname;
            set
            {
                _IsSynchronisedFirstname = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedFirstname;

        public bool IsSynchronisedEmail
        {
            get => _IsSynchronisedEmail;
            set
            {
                _IsSynchronisedEmail = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedEmail;

        public bool IsSynchronisedFax
        {
            get => _IsSynchronisedFax;
            set
            {
                _IsSynchronisedFax = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedFax;

        public bool IsSynchronisedPhone
        {
            get => _IsSynchronisedPhone;
            set
            {
                _IsSynchronisedPhone = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedPhone;

        public bool IsSynchronisedCellphone
        {
            get => _IsSynchronisedCellphone;
            set
            {
                _IsSynchronisedCellphone = value;
                NotifyOfPropertyChange(() => IsSynchronisable);
            }
        }
        private bool _IsSynchronisedCellphone;

        public ObservableCollection<ConfigurationProfile> AvailableProfiles { get; } = new ObservableCollection<ConfigurationProfile>();
        /// <summary>
        /// Applies to the next run only; ExecuteAction sets it back to true after a run.
        /// </summary>
        public bool MakeDump { get; set; } = true;
        public UserManagementStagingSynchronizeUserViewModel(IEventAggregator eventAggregator)
        {
            this.EventAggregator = eventAggregator;
            // Subscribing is what routes ribbon worker events to Handle.
            this.EventAggregator.Subscribe(this);
        }
        public ConfigurationProfile SelectedConfigurationProfileStaging
        {
            get => _SelectedConfigurationProfileStaging;
            set
            {
                _SelectedConfigurationProfileStaging = value;
                // Keeps the two selections distinct: picking the name already chosen for
                // production clears production. For staging "A" and production "A", production
                // becomes null; in that nested setter Equals("A", null) is false, so staging is
                // not cleared in turn.
                if (string.Equals(_SelectedConfigurationProfileStaging?.Name, SelectedConfigurationProfileProduction?.Name) && value!=null)
                {
                    SelectedConfigurationProfileProduction = null;
                }
                new UserManagementStagingSynchronizeUserPersistService().PersistSelectedConfigurationProfileStaging(_SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => IsSynchronisable);
                NotifyOfPropertyChange(() => SelectedConfigurationProfileProduction);

            }
        }
        private ConfigurationProfile _SelectedConfigurationProfileStaging;
        public ConfigurationProfile SelectedConfigurationProfileProduction
        {
            get => _SelectedConfigurationProfileProduction;
            set
            {
                _SelectedConfigurationProfileProduction = value;
                // Mirror of the staging setter: a matching non-null production choice clears
                // staging.
                if (string.Equals(SelectedConfigurationProfileStaging?.Name, SelectedConfigurationProfileProduction?.Name) && value != null)
                {
                    SelectedConfigurationProfileStaging = null;
                }
                new UserManagementStagingSynchronizeUserPersistService().PersistSelectedConfigurationProfileProduction(_SelectedConfigurationProfileProduction);
                NotifyOfPropertyChange(() => SelectedConfigurationProfileStaging);
                NotifyOfPropertyChange(() => IsSynchronisable);
                NotifyOfPropertyChange(() => SelectedConfigurationProfileProduction);

            }
        }
        private ConfigurationProfile _SelectedConfigurationProfileProduction;
        /// <summary>
        /// Compares ToString output rather than Name or reference.
        /// </summary>
        public bool IsSynchronisable => SelectedConfigurationProfileStaging != null && SelectedConfigurationProfileProduction != null && !SelectedConfigurationProfileStaging.ToString().Equals(SelectedConfigurationProfileProduction.ToString());
        public ProjectViewModel ProjectViewModel { get; private set; }

        /// <summary>
        /// Must run before Synchronise, because it sets the ProjectViewModel that Synchronise uses.
        /// </summary>
        public void Reset(ProjectViewModel viewModel)
        {
            ProjectViewModel = viewModel;

            AvailableProfiles.Clear();
            Configuration.ConfigurationProfiles.Select(c => Configuration.GetProfileByName(c)).ToList().ForEach(p => { AvailableProfiles.Add(p); });
            // Production is restored before staging, so if both saved names are equal the staging
            // setter clears production and staging wins.
            SelectedConfigurationProfileProduction = AvailableProfiles.Where(a => string.Equals(a?.Name, new UserManagementStagingSynchronizeUserPersistService().LoadSelectedConfigurationProfileProduction()?.Name)).FirstOrDefault();
            SelectedConfigurationProfileStaging = AvailableProfiles.Where(a => string.Equals(a?.Name, new UserManagementStagingSynchronizeUserPersistService().LoadSelectedConfigurationProfileStaging()?.Name)).FirstOrDefault();
        }

        /// <summary>
        /// Callers should check IsSynchronisable first; null selections or the same profile object
        /// throw a GuiException.
        /// </summary>
        public void Synchronise()
        {
            // This is a reference comparison, so two distinct objects with the same name pass it.
            if (SelectedConfigurationProfileStaging == null || SelectedConfigurationProfileProduction == null || SelectedConfigurationProfileStaging == SelectedConfigurationProfileProduction)
            {
                throw new GuiException("Selected profiles are null or equals. This should never happen.");
            }
            // The dialog is closed before the copy starts, without waiting for the close to
            // finish.
            TryCloseAsync();

            try
            {

                LogFeedbackControlViewModel viewModelOriginal = ProjectViewModel.ProjectService.LogFeedbackControlViewModel;
                // The active item is set to null and then back to the log view, so the log view is
                // activated again before the copy runs.
                ProjectViewModel.ActivateItemAsync(null);

                // ExecuteAction is not awaited; a faulted task is reported through
                // NotificationService on the UI synchronisation context, and other outcomes are
                // ignored.
                ExecuteAction(ProjectViewModel, viewModelOriginal).ContinueWith(t => this.NotificationService.ShowNotificationByException(NotificationType.Error, t.Exception.GetBaseException()),
                    CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

                // This runs as soon as ExecuteAction first yields, not after the copy completes.
                ProjectViewModel.ActivateItemAsync(viewModelOriginal);
            }
            catch (Exception ex)
            {
                // Only catches failures raised directly here, such as a null ProjectViewModel,
                // since errors inside ExecuteAction end up in its task.
                this.NotificationService.ShowNotificationByException(NotificationType.Error, ex);
            }
        }

        private async Task ExecuteAction(ProjectViewModel viewModel, LogFeedbackControlViewModel viewModelToUse)
        {
            // ResetAsync receives the copy as a callback that returns whether the dialog needs a
            // restart, plus a localised title and a check that recognises RibbonActionRecoverUmdb
            // actions.
            await viewModelToUse.ResetAsync(new AssistantFunctionService(viewModel), viewModel.LoadingTreeview?.ProjectConfig, () =>
            {
                // Busy state is set and cleared around the copy inside the callback; the clear
                // also runs when SynchroniseUsers throws.
                DispatcherHelper.SetWindowBusyState(true);
                try
                {
                    // All eight field flags, the log view's StatusChanged handler and MakeDump are
                    // read at the moment the callback runs, not when Synchronise was called.
                    bool requiresDialogRestart = new UserManagementProjectAdapter().SynchroniseUsers(UserManagementService, SelectedConfigurationProfileStaging, SelectedConfigurationProfileProduction, 
                        IsSynchronisedPassword, IsSynchronisedPasswordExpiration, 
                        IsSynchronisedLastname, IsSynchronisedFirstname, IsSynchronisedEmail, IsSynchronisedFax, IsSynchronisedPhone, IsSynchronisedCellphone, viewModelToUse.StatusChanged, MakeDump); ;
                    return requiresDialogRestart;
                }
                finally
                {
                    DispatcherHelper.SetWindowBusyState(false);
                }

            }, Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_SYNCHRONISE"), (baseRibbonAction => baseRibbonAction is RibbonActionRecoverUmdb), false);
            // Skipped if ResetAsync throws, in which case a false MakeDump stays false.
            if(!MakeDump)
            {
                MakeDump = true;
            }
        }

        /// <summary>
        /// Reacts only to completed workers, and closes the dialog when the completed action is
        /// anything but the user synchronisation itself.
        /// </summary>
        public void Handle(Event<IBaseRibbonAction> message)
        {
            if (message.EventType != EventType.OnWorkerCompleted)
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

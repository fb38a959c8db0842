/*
 * Wraps one project configuration for the list where all common-ground projects are edited
 * together. The constructor subscribes to the project's XML model: element changes set HasChanges,
 * and validation changes are copied into the bindable Errors collection. Save and SaveAsync store
 * the configuration through XmlTreeViewProjectService, either on the calling thread or on a
 * background task. After a save they notify the project's own event aggregator, if the project has
 * one, and publish SaveProject on the shared aggregator. Open publishes StartProjectLoading and
 * disables opening again until the list view model resets IsCanBeOpened.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model
{
    public class CommonProjectProject : Shared.Caliburn.GlobalisedScreen
    {
        public XmlModel.IProjectConfiguration ProjectConfiguration { get; }
        public Ixvetia.Shared.ConfigurationProfile ConfigurationProfile { get; }
        public Ixvetia.Shared.NotificationService.INotificationService NotificationService { get; }
		public Caliburn.Micro.IEventAggregator CommonGroundProjectEventAggregator { get; }
        public Ixvetia.UmDb.UserManagementService UserManagementService { get; }
        public Ixvetia.Standalone.Component.ProjectConfiguration.Models.CommonGroundProjectConfigurationContainer CommonGroundProjectConfigurationContainer { get; }

        /// <summary>
        /// Derived from Errors. It is refreshed only when the validation handler below raises a
        /// notification for it.
        /// </summary>
        public bool HasErrors => !Ixvetia.Shared.Helper.CollectionHelper.IsEmpty(Errors);

        public System.Collections.ObjectModel.ObservableCollection<XmlModel.Validation.ValidationError> Errors { get; } = new System.Collections.ObjectModel.ObservableCollection<XmlModel.Validation.ValidationError>();

        /// <summary>
        /// Public backing field. Writing it directly skips both the notification and the
        /// ProjectHasChanges event that the property setter sends.
        /// </summary>
        public bool _HasChanges = false;

        public bool HasChanges
        {
            get => _HasChanges;
            // Every assignment publishes ProjectHasChanges on the shared aggregator, even when the
            // value does not change. For example, setting it to false after a save still publishes
            // the event.
            set
            {
                _HasChanges = value;
                NotifyOfPropertyChange(() => HasChanges);
                DispatcherHelper.PublishOnUiThreadSupportTesting(CommonGroundProjectEventAggregator, new Events.Event(Shared.Event.EventType.ProjectHasChanges));
            }
        }

        /// <summary>
        /// Set to false by Open. The list view model's ProjectClosed sets it back to true.
        /// </summary>
        private bool _IsCanBeOpened = true;

        public bool IsCanBeOpened
        {
            get => _IsCanBeOpened;
            set
            {
                _IsCanBeOpened = value;
                NotifyOfPropertyChange(() => IsCanBeOpened);
            }
        }

        /// <summary>
        /// Holds the formatted message from SetError. It is never cleared here, so it keeps the
        /// last failure even after a later save succeeds.
        /// </summary>
        private string _SaveError;

        public string SaveError
        {
            get => _SaveError;
            set
            {
                _SaveError = value;
                NotifyOfPropertyChange(() => SaveError);
            }
        }

        /// <summary>
        /// projectConfiguration and its XmlModel are dereferenced to attach the two handlers, so
        /// neither may be null.
        /// </summary>
        public CommonProjectProject(Ixvetia.UmDb.UserManagementService userManagementService, Caliburn.Micro.IEventAggregator eventAggregator, Ixvetia.Standalone.Component.ProjectConfiguration.Models.CommonGroundProjectConfigurationContainer commonGroundProjectConfigurationContainer, Ixvetia.Shared.NotificationService.INotificationService notificationService, Ixvetia.Shared.ConfigurationProfile configurationProfile, XmlModel.IProjectConfiguration projectConfiguration)
        {
            UserManagementService = userManagementService;
            CommonGroundProjectConfigurationContainer = commonGroundProjectConfigurationContainer;
            NotificationService = notificationService;
            ConfigurationProfile = configurationProfile;
            CommonGroundProjectEventAggregator = eventAggregator;
            ProjectConfiguration = projectConfiguration;

            projectConfiguration.XmlModel.ValidationErrorsChanged += XmlModel_ValidationErrorsChanged;
            projectConfiguration.XmlModel.ElementsChanged += XmlModel_ElementsChanged;
        }

        /// <summary>
        /// Validation errors only trigger an error notification and the save still goes ahead.
        /// Exceptions are caught and shown, so the busy state is cleared and SaveProject is
        /// published on both success and failure.
        /// </summary>
        public async Task SaveAsync()
        {
            DispatcherHelper.SetWindowBusyState(true);
            if (ProjectConfiguration.XmlModel.Errors.Count > 0)
            {
                NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, string.Format(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("OPEN_PROJECT_SAVE_QUESTION_FAILED_ERRORS"), System.IO.Path.GetFileNameWithoutExtension(ProjectConfiguration.AbsolutePath)));
            }
            try
            {
                await SaveConfigurationAsync();
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, "ProjectSaveCommonGroundProject(): " + ex.Message);
                SetError(ex);
            }

            DispatcherHelper.SetWindowBusyState(false);
            DispatcherHelper.PublishOnUiThreadSupportTesting(CommonGroundProjectEventAggregator, new Events.Event(Shared.Event.EventType.SaveProject));
        }

        /// <summary>
        /// Same sequence as SaveAsync, but the service call blocks the calling thread.
        /// </summary>
        public void Save()
        {
            DispatcherHelper.SetWindowBusyState(true);
            if (ProjectConfiguration.XmlModel.Errors.Count > 0)
            {
                NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, string.Format(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("OPEN_PROJECT_SAVE_QUESTION_FAILED_ERRORS"), System.IO.Path.GetFileNameWithoutExtension(ProjectConfiguration.AbsolutePath)));
            }
            try
            {
                 SaveConfiguration();
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, "ProjectSaveCommonGroundProject(): " + ex.Message);
                SetError(ex);
            }

            DispatcherHelper.SetWindowBusyState(false);
            DispatcherHelper.PublishOnUiThreadSupportTesting(CommonGroundProjectEventAggregator, new Events.Event(Shared.Event.EventType.SaveProject));
        }

        private async Task SaveConfigurationAsync()
        {
            // Errors that the service reports through its callback go to SetError. Exceptions
            // thrown inside the task come back at the await and are handled by the catch in
            // SaveAsync.
            await Task.Factory.StartNew(() => new Ixvetia.Standalone.Component.ProjectConfiguration.Service.XmlTreeViewProjectService().SaveUmdbAndProjectConfiguration(NotificationService, ConfigurationProfile, ProjectConfiguration, true, null, UserManagementService, ex => SetError(ex)));
            // Returns null when the project has no event aggregator of its own. In that case
            // nothing is published to it.
            var eventAggregatorForOpenedProject = CommonGroundProjectConfigurationContainer.GetEventAggregatorByProjectId(ProjectConfiguration.WOProjectID);
            if (eventAggregatorForOpenedProject != null)
                DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregatorForOpenedProject, new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.ElementInserted, ProjectConfiguration));
            // Looks up the same project ID again, so this reaches the same aggregator as the
            // lookup above.
            var eventAggregatorForOpenedProject2 = CommonGroundProjectConfigurationContainer.GetEventAggregatorByProjectId(ProjectConfiguration.WOProjectID);
            if (eventAggregatorForOpenedProject2 != null)
                DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregatorForOpenedProject2, new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.ProjectHasChanges, ProjectConfiguration));
            // Reached only if nothing above threw, so a failed save leaves HasChanges set.
            HasChanges = false;
        }

        private void SaveConfiguration()
        {
            new Ixvetia.Standalone.Component.ProjectConfiguration.Service.XmlTreeViewProjectService().SaveUmdbAndProjectConfiguration(NotificationService, ConfigurationProfile, ProjectConfiguration, true, null, UserManagementService, ex => SetError(ex));
            var eventAggregatorForOpenedProject = CommonGroundProjectConfigurationContainer.GetEventAggregatorByProjectId(ProjectConfiguration.WOProjectID);
            if (eventAggregatorForOpenedProject != null)
                DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregatorForOpenedProject, new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.ElementInserted, ProjectConfiguration));
            var eventAggregatorForOpenedProject2 = CommonGroundProjectConfigurationContainer.GetEventAggregatorByProjectId(ProjectConfiguration.WOProjectID);
            if (eventAggregatorForOpenedProject2 != null)
                DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregatorForOpenedProject2, new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.ProjectHasChanges, ProjectConfiguration));
            HasChanges = false;
        }

        public void Open()
        {
            DispatcherHelper.PublishOnUiThreadSupportTesting(CommonGroundProjectEventAggregator, new Shared.Event.Event<string>(ProjectConfiguration.AbsolutePath, Shared.Event.EventType.StartProjectLoading));
            // Stays false until ProjectClosed is called with this project's path.
            IsCanBeOpened = false;
        }

        private void XmlModel_ElementsChanged(System.Collections.Generic.List<Ixvetia.Shared.XmlAdapter.IXmlElement> elementsWithChanges)
        {
            // The compound assignment always runs the setter. Once HasChanges is true it stays
            // true until a save clears it. An empty list leaves the value as it was but still
            // publishes ProjectHasChanges.
            HasChanges |= elementsWithChanges.Any();
        }

        /// <summary>
        /// nrErrors is not read. Errors is rebuilt from the model on each event: it is cleared,
        /// then filled with the model's current errors. If any link in the null chain is missing,
        /// the list stays empty.
        /// </summary>
        private void XmlModel_ValidationErrorsChanged(int nrErrors)
        {
            Errors.Clear();
            ProjectConfiguration?.XmlModel?.Errors?.ToList().ForEach(e => Errors.Add(e));
            NotifyOfPropertyChange(() => HasErrors);
        }

        private void SetError(Exception error)
        {
            // The message combines the project ID with the exception's message and stack trace.
            SaveError = string.Format(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_ERROR_REPAIR"), ProjectConfiguration.WOProjectID, error.Message + "\n" + error.StackTrace);
        }
    }
}

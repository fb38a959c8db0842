/*
 * Shows one editable entry for each project that the common-ground XML service has open, and
 * tracks whether any of them has unsaved changes. Reset waits for synchronisation with the common
 * ground to finish, then rebuilds OpenedProjects from the service's opened projects. After
 * rebuilding it unlocks the assistant functions, clears the window busy state and shows the edit
 * ribbon tab. ProjectClosed finds an entry by its path and lets it be opened again, which undoes
 * the IsCanBeOpened = false that the entry sets when it is opened.
 */
using System.Linq;

using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.EditAllCommonGroundProjectList
{
    public class EditAllCommonGroundProjectListViewModel : GlobalisedScreen
    {
        #region Services

        [Unity.Dependency]
        public Ixvetia.XmlModel.XmlCommonGround.CommonGroundProjectConfiguration CommonSharedProjectConfiguration { get; set; }
        [Unity.Dependency]
        public Ixvetia.Shared.ConfigurationProfile ConfigurationProfile { get; set; }

        [Unity.Dependency]
        public Ixvetia.UmDb.UserManagementService UserManagementService { get; set; }

        [Unity.Dependency]
        public Ixvetia.Shared.NotificationService.INotificationService NotificationService { get; set; }
        [Unity.Dependency]
        public Caliburn.Micro.IEventAggregator EventAggregator { get; set; }

	    [Unity.Dependency]
        public Ixvetia.Standalone.Component.ProjectConfiguration.Models.CommonGroundProjectConfigurationContainer CommonGroundProjectConfigurationContainer { get; set; }
		#endregion

		public Caliburn.Micro.BindableCollection<Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model.CommonProjectProject> OpenedProjects { get; set; } = new Caliburn.Micro.BindableCollection<Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model.CommonProjectProject>();
		
        /// <summary>
        /// True only if at least one entry reports changes. An empty collection gives false, and so
        /// does a null one, because null == true is false.
        /// </summary>
        public bool HasChanges => OpenedProjects?.Any(projects => projects.HasChanges) == true;

        public Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model.CommonProjectProject GetCommonProjectProjectByPath(string absolutePath)
        {
            // Only the stored path goes through GetFullPath. absolutePath is compared as given
            // with an ordinal, case-sensitive match, so callers must pass an already normalised
            // full path. Returns null when nothing matches.
            return OpenedProjects.FirstOrDefault(o => string.Equals(System.IO.Path.GetFullPath(o.ProjectConfiguration?.AbsolutePath), absolutePath));
        }

        public void Reset()
        {
            // The rebuild runs in a ContinueWith continuation. It runs once the synchronisation
            // task finishes, whether that task succeeded or faulted, and it need not run on the UI
            // thread.
            CommonSharedProjectConfiguration.SynchroniseToCommonGround().ContinueWith(t =>
            {
                // The collection is cleared first so it holds only the projects that are open now
                // and never keeps stale or duplicate entries.
                OpenedProjects.Clear();

                CommonSharedProjectConfiguration.XmlCommonGroundService.OpenedProjects.Select(projectConfiguration => new Ixvetia.Standalone.Component.EditAllCommonGroundProjectList.Model.CommonProjectProject(
                    UserManagementService,
                    EventAggregator,
                    CommonGroundProjectConfigurationContainer,
                    NotificationService,
                    ConfigurationProfile,
                    projectConfiguration)).ToList()
                .ForEach(p => OpenedProjects.Add(p));

                // Raises a change notification for the OpenedProjects property itself, in addition
                // to the collection's own item events.
                NotifyOfPropertyChange(() => OpenedProjects);

                Ixvetia.Standalone.Assistant.Service.AssistantFunctionService.UnlockAll(EventAggregator, CommonSharedProjectConfiguration);
                DispatcherHelper.SetWindowBusyState(false);
                // The ribbon update is marshalled to the UI thread because the continuation may
                // run on a pool thread.
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => Ixvetia.Standalone.Assistant.Service.AssistantFunctionService.RibbonEditMenuShow(EventAggregator, CommonSharedProjectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL"));
            });
        }

        internal void ProjectClosed(string absolutePath)
        {
            // A path with no matching entry is ignored.
            var projectsProject = GetCommonProjectProjectByPath(absolutePath);
            if (projectsProject != null)
            {
                projectsProject.IsCanBeOpened = true;
            }
        }
    }
}

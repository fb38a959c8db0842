/*
 * Hosts the user-management staging cleanup wizard and decides which pages it shows. AddPages puts
 * the type-selection page first and starts in map-service mode. The three SetType methods then
 * swap the mode-specific pages: each removes every mode page and the summary page before adding
 * its own set and a new summary page. Services for the pages are injected by Unity as properties,
 * and Reset sets the project view model and its loading tree view. Both finish paths go through
 * Finish, which returns true.
 */
using Unity;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    public class UserManagementStagingCleanUpWizardViewModel : WizardViewModel<UserManagementStagingCleanUpWizardState>
    {
        /// <summary>
        /// Filled by Unity property injection after construction, so these dependencies are not yet
        /// set while the constructor runs.
        /// </summary>
        [Dependency]
        public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }

        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; set; }

        [Dependency]
        public WcfServerHttpService WcfServerHttpService { get; set; }
        
        [Dependency]
        public IFileDialogsService FileDialogsService { get; set; }

        public XmlTreeViewModel XmlTreeViewModel { get; private set; }

        public ProjectViewModel ProjectViewModel { get; private set; }
        
        public override string WizardName => GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDBCLEAN");
        /// <summary>
        /// False keeps the wizard open when the project is closed.
        /// </summary>
        public override bool IsMustCloseWhenProjectClosed => false;

        public UserManagementStagingCleanUpWizardViewModel()
        {
            Initialise();
        }
        
        public override bool WizardFinish()
        {
            return Finish(true);
        }

        public override bool WizardFinishPageOpened()
        {
            return Finish(false);
        }

        private bool Finish(bool execute)
        {
            return true;
        }

        /// <summary>
        /// Until Reset is called, both XmlTreeViewModel and ProjectViewModel are null.
        /// </summary>
        internal void Reset(ProjectViewModel viewModel)
        {
            XmlTreeViewModel = viewModel.LoadingTreeview;
            ProjectViewModel = viewModel;
        }

        public override void AddPages()
        {
            // WizardPage Type 1: Object type select
            AddPage(new SelectTypeViewModel(), -1, false);
            // Map-service mode is the default, so its pages follow the type page as soon as the
            // wizard is built.
            SetTypeMapService();
        }

        public void SetTypeMapService()
        {
            // All mode-specific page types are removed, not only those of the other modes, so
            // calling this twice does not add duplicate pages.
            RemovePage(typeof(SelectCleanupObjectTypeViewModel));
            RemovePage(typeof(SelectCleanupObjectsViewModel));
            RemovePage(typeof(ViewLiveLogViewModel));
            RemovePage(typeof(SelectUserManagementMapServiceViewModel));
            RemovePage(typeof(UserManagementStagingCleanUpInformationViewModel));
            RemoveSummaryPage();
            
            // The summary page is added again only after the mode pages, so it stays at the end.
            AddPage(new SelectUserManagementMapServiceViewModel());
            AddPage(new UserManagementStagingCleanUpInformationViewModel());
            AddSummaryPage();
        }

        public void SetTypeOrphanedReferencesAllProjects()
        {
            RemovePage(typeof(SelectUserManagementMapServiceViewModel));
            RemovePage(typeof(UserManagementStagingCleanUpInformationViewModel));
            // Its own pages and the live log page are removed as well, so switching between the two
            // orphaned-reference modes does not add them twice.
            RemovePage(typeof(SelectCleanupObjectTypeViewModel));
            RemovePage(typeof(SelectCleanupObjectsViewModel));
            RemovePage(typeof(ViewLiveLogViewModel));
            RemoveSummaryPage();
            
            AddPage(new SelectCleanupObjectTypeViewModel());
            AddPage(new SelectCleanupObjectsViewModel());
            // The live log page is built with the wizard's user-management service, notification
            // service and configuration profile.
            AddPage(new ViewLiveLogViewModel(UserManagementService, NotificationService, ConfigurationProfile));
            AddSummaryPage();
        }

        /// <summary>
        /// Removes and adds the same pages as the all-projects mode.
        /// </summary>
        public void SetTypeOrphanedReferencesCurrentProjects()
        {
            RemovePage(typeof(SelectUserManagementMapServiceViewModel));
            RemovePage(typeof(UserManagementStagingCleanUpInformationViewModel));
            RemovePage(typeof(SelectCleanupObjectTypeViewModel));
            RemovePage(typeof(SelectCleanupObjectsViewModel));
            RemovePage(typeof(ViewLiveLogViewModel));
            RemoveSummaryPage();
            
            AddPage(new SelectCleanupObjectTypeViewModel());
            AddPage(new SelectCleanupObjectsViewModel());
            AddPage(new ViewLiveLogViewModel(UserManagementService, NotificationService, ConfigurationProfile));
            AddSummaryPage();
        }

        /// <summary>
        /// Each call returns a new state object.
        /// </summary>
        public override UserManagementStagingCleanUpWizardState CreateState()
        {
            return new UserManagementStagingCleanUpWizardState();
        }
    }
}

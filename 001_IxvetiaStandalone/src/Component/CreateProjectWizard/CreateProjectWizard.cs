/*
 * Drives the create-project wizard. It builds the page sequence for one of two paths: a new
 * project from a map service, or a project from a web map. On finish it turns the collected
 * CreateProjectWizardState into a project file and opens it. The page view models write their
 * selections into the shared State, which WizardFinish reads. Initialise must be called with the
 * services before finishing, because finishing uses ProjectService, ShellManagerService and the
 * OpenProject callback. Finishing checks the target, assembles the ArcGIS service list, creates
 * the project model through BralemexSchemaProjectService, saves it to State.ProjectFilePath and
 * passes that path to OpenProject.
 */
using log4net;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shell.Services;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using System.Collections.Generic;
using Ixvetia.XmlModel.Validation;
using System;
using Ixvetia.Shared.Version;
using System.IO;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Component.Project.SpecialConfiguration;
using Ixvetia.HttpClient.ArcGisServer;
using ArcGisMapServicesViewModel = Ixvetia.Standalone.Shared.Wizard.MapService.ArcGisMapServicesViewModel;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using System.Windows;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Standalone.Shell;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class CreateProjectWizard : WizardViewModel<CreateProjectWizardState>
    {
        public override bool IsMustCloseWhenProjectClosed { get { return false; } }

        /// <summary>
        /// Callback that opens the saved project. WizardFinish passes the file path, whether no map
        /// service map was selected, then true and false. A null callback is tolerated because the
        /// call uses ?.Invoke.
        /// </summary>
        public Action<string, bool, bool, bool> OpenProject { get; private set; }

        public override bool IsResetOnlyInsteadOfCloseWizardOnCancel { get { return true; } }

        public override bool IsShowWizardName { get { return false; } }

        public override string WizardName { get { return GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD"); } }

        public ProjectService ProjectService { get; private set; }

        public IBribeRoService WebOfficeService { get; private set; }

        public IPortalsManagerService PortalsManagerService { get; private set; }
        
        public ShellManagerService ShellManagerService { get; private set; }

        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; private set; }

        public CreateProjectWizard()
        {
        }

        /// <summary>
        /// Every dependency is stored before the base Initialise() is called, so anything that call
        /// triggers already sees them set.
        /// </summary>
        internal void Initialise(ProjectService projectService, ShellManagerService shellManagerService, Project.Model.EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, IBribeRoService webOfficeService, IPortalsManagerService portalsManagerService, Action<string, bool, bool, bool> openProject)
        {
            PortalsManagerService = portalsManagerService;
            EsriConnectorProjectConnectionManager = esriConnectorProjectConnectionManager;
            ShellManagerService = shellManagerService;
            WebOfficeService = webOfficeService;
            ProjectService = projectService;
            OpenProject = openProject;
            Initialise();
        }

        /// <summary>
        /// The type page comes first and the summary page is added before the new-project pages,
        /// which are then placed ahead of the last page. The default page set is therefore the
        /// new-project path.
        /// </summary>
        public override void AddPages()
        {
            base.AddPage(new TypePageViewModel());
            base.AddSummaryPage();
            AddNewProjectPages();
        }

        public void AddNewProjectPages()
        {
            // Clearing first lets the wizard switch between the two page sets any number of times
            // without duplicating pages; AddWebMapPages does the same.
            RemoveAllPages();
            AddPageBeforeLast(new ProjectMetaPageViewModel());
            AddPageBeforeLast(new MapServicePageViewModel());
            AddPageBeforeLast(new GeometryServicePageViewModel());
            AddPageBeforeLast(new SynOutputServicePageViewModel());
            AddPageBeforeLast(new OverviewMapPageViewModel());
            AddPageBeforeLast(new BaseMapPageViewModel());
        }

        public void AddWebMapPages()
        {
            RemoveAllPages();
            // The web-map set starts with web-map selection and has no map service, overview map
            // or base map pages. WizardFinish builds this project from
            // State.LoadedWebMapProjectModel instead.
            AddPageBeforeLast(new SelectWebMapPageViewModel());
            AddPageBeforeLast(new ProjectMetaPageViewModel());
            AddPageBeforeLast(new GeometryServicePageViewModel());
            AddPageBeforeLast(new SynOutputServicePageViewModel());
        }

        /// <summary>
        /// Removes the seven page types that either page set can add, leaving the type page and
        /// summary page in place.
        /// </summary>
        private void RemoveAllPages()
        {
            RemovePage(typeof(ProjectMetaPageViewModel));
            RemovePage(typeof(SynOutputServicePageViewModel));
            RemovePage(typeof(GeometryServicePageViewModel));
            RemovePage(typeof(SelectWebMapPageViewModel));
            RemovePage(typeof(MapServicePageViewModel));
            RemovePage(typeof(OverviewMapPageViewModel));
            RemovePage(typeof(BaseMapPageViewModel));
        }

        /// <summary>
        /// Shows an error and returns false if the configured project directory is missing or
        /// State.ProjectFilePath is already open in the shell. The directory check runs first, so
        /// at most one message appears.
        /// </summary>
        private bool TestCanBeCreated()
        {
            if (!Directory.Exists(ConfigurationProfile.WOProjectPath))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "CREATE_PROJECT_WIZARD_META_PROJECT_DIRECTORY_DOES_NOT_EXIST", false, false, null);
                return false;
            }

            if (ShellManagerService.IsPathAlreayOpened(State.ProjectFilePath))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "CREATE_PROJECT_WIZARD_META_PROJECT_ALREADY_OPEN", false, false, null);
                return false;
            }

            return true;
        }

        public override bool WizardFinish()
        {
            if (!TestCanBeCreated())
                return false;

            XmlModel.XmlModel.IXmlModel newProject = null;
            // The geometry service is added first and the SynOutput service second. On the
            // map-service path the map service is inserted at index 0, giving the order map,
            // geometry, SynOutput.
            List<ServiceInformationDto> serviceInformations = new List<ServiceInformationDto>();
            serviceInformations.Add(new ArcGisServiceInformation { ServiceUrlRest = State.SelectedGeoServiceUrl, IsDynamicServiceByTileInfo = false, ServiceNameRest = State.SelectedGeoServiceName, ServiceUsername = State.SelectedGeoServiceUsername, ServicePassword = State.SelectedGeoServicePassword });
            serviceInformations.Add(new ArcGisServiceInformation { ServiceUrlRest = State.SelectedSynOutputServiceUrl, IsSynOutputService = true, IsDynamicServiceByTileInfo = false, ServiceNameRest = State.SelectedSynOutputServiceName, ServiceUsername = State.SelectedSynOutputServiceUsername, ServicePassword = State.SelectedSynOutputServicePassword, IsDynamicService = true });
            try
            {
                if (!State.IsCreateWebMapSelected)
                {
                    // Annotation sublayers are dropped. Each remaining layer becomes a tuple of
                    // its identifier and three flags: standalone table, group layer and annotation
                    // layer. With no map or no layers the list is null.
                    serviceInformations.Insert(0, new ArcGisServiceInformation { ServiceUrlRest = State.SelectedMapServiceUrl, IsDynamicServiceByTileInfo = State.SelectedMapServiceIsDynamicServiceByTileInfo, ServiceNameRest = State.SelectedMapServiceName, ServiceUsername = State.SelectedMapServiceUsername, ServicePassword = State.SelectedMapServicePassword, LayerIdentifiers = State.SelectedMapServiceMap?.Layers?.Where(l => !(l is AnnotationSubLayer))?.Select(l => new Tuple<string, bool, bool, bool>(l.LayerIdentifier, l is StandaloneTableLayer, l.IsGroupLayer, l.IsAnnotationLayer))?.ToList() });
                    newProject = new BralemexSchemaProjectService().CreateNewProject(ProjectService.ProjectConfigurationDatabase?.BralemexSchema, State.ProjectName, State.Username, State.Password, State.SelectedMapServiceMap, ProjectService.XsdVersionNumber, serviceInformations, BaseMapPageViewModel.GetBaseMapServiceList(State), State.OverviewMapService, State.SelectedBaseMapRepModel, ConfigurationProfile.ProjectLanguage, State.SelectedMapServiceIsWebMercator);
                }
                else
                {
                    newProject = new BralemexSchemaProjectService().CreateProjectFromWebMap(ProjectService.ProjectConfigurationDatabase?.BralemexSchema, State.ProjectFilePath, State.LoadedWebMapProjectModel, State.ProjectName, State.Username, State.Password, serviceInformations, ConfigurationProfile.ProjectLanguage);
                }
            }
            catch(Exception ex)
            {
                // Any exception while building the model is shown as an error and WizardFinish
                // returns false. The save below is outside this try block.
                NotificationService.ShowNotificationByException(NotificationType.Error, ex, true, false);
                return false;
            }

            // The validation callback rethrows each error it receives, so a validation error
            // during the save propagates out of WizardFinish.
            newProject.SaveAs(new Standalone.Shared.Caliburn.UIThreadDispatcher(), NotificationService, ConfigurationProfile, null, State.ProjectFilePath, new BralemexValidationErrorCallbackFactory(ex =>
            {
                throw ex;
            }));
            // The saved file is made writable before it is handed to OpenProject.
            FileHelper.TrySetFileNotReadOnly(State.ProjectFilePath);
            OpenProject?.Invoke(State.ProjectFilePath, State.SelectedMapServiceMap == null, true, false);
            return true;
        }

        public override bool WizardFinishPageOpened()
        {
            return true;
        }

        public override CreateProjectWizardState CreateState()
        {
            return new CreateProjectWizardState();
        }
    }
}

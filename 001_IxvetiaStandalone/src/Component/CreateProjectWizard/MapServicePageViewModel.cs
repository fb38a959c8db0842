/*
 * Map service page of the create-project wizard. It hosts an ArcGisMapServicesViewModel and
 * listens to its SelectedServiceChanged event. Each selection (URL, credentials, federation flag,
 * map, server services, tiling and Web Mercator flags) is copied into the shared wizard state and
 * the summary. The stored server services feed the geometry service page, and the map and URL are
 * read when the wizard finishes. The page can be passed only once a map service URL is set.
 */
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Globalisation.Helper;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.XmlModel;
using Ixvetia.Standalone.Component.Project.SpecialConfiguration;
using ArcGisMapServicesViewModel = Ixvetia.Standalone.Shared.Wizard.MapService.ArcGisMapServicesViewModel;
using Ixvetia.Shared.Version;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class MapServicePageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
    {
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_MAPSERVICE"); }
        }

        public ArcGisMapServicesViewModel ArcGisMapServicesViewModel { get; private set; } = new ArcGisMapServicesViewModel();

        public MapServicePageViewModel()
        {
            // Subscribing in the constructor ties every selection made in the hosted picker to the
            // wizard state for the page's whole lifetime.
            ArcGisMapServicesViewModel.SelectedServiceChanged += ArcGisMapServicesViewModel_SelectedServiceChanged;
        }

        private void ArcGisMapServicesViewModel_SelectedServiceChanged(string url, string name, bool isFederatedServer, string user, string password, string passwordDecrypted, bool isSetLayerMapping, ServiceItem services, Map map, bool isDynamicServiceByTileInfo, bool isWebMercator)
        {
            Wizard.State.SelectedMapServiceIsWebMercator = isWebMercator;
            Wizard.State.SelectedMapServiceUrl = url;
            Wizard.State.SelectedMapServiceUsername = user;
            Wizard.State.SelectedMapServiceIsFederatedServer = isFederatedServer;
            Wizard.State.SelectedMapServicePassword = password;
            Wizard.State.SelectedMapServicePasswordDecrypted = passwordDecrypted;
            Wizard.State.SelectedMapServiceName = name;
            Wizard.State.SelectedMapServiceIsDynamicServiceByTileInfo = isDynamicServiceByTileInfo;
            Wizard.State.SelectedMapServiceMap = map;
            Wizard.State.SelectedMapServiceServerServices = services;
            // The page is marked changed only after all state fields are updated.
            HasChanges = true;
            
            Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_MAPSERVICE", "WIZARD_MAPSERVICE_ARCGIS_SERVICE_URL", string.IsNullOrEmpty(url) ? "" : url);
            // The username line shows "-" when there is no URL and a localised no-password text
            // for a federated server. Otherwise it shows the user, or "-" when that is empty; for
            // example, a non-federated service with an empty user shows "-".
            Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_MAPSERVICE", "WIZARD_MAPSERVICE_ARCGIS_SERVERS_USERNAME", string.IsNullOrEmpty(url) ? "-" : isFederatedServer ? GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_NO_PASSWORD_FEDERATED") : string.IsNullOrEmpty(user) ? "-" : user);

            // The wizard is refreshed after the state changes, so IsNextPageAllowed sees the new
            // URL.
            Wizard.UpdateWizard();
        }

        public override bool IsNextPageAllowed()
        {
            return !string.IsNullOrEmpty(Wizard.State.SelectedMapServiceUrl);
        }

        public override void Opened()
        {
            // The account list is refreshed before the base opening logic runs.
            ArcGisMapServicesViewModel.UpdateAccounts();
            base.Opened();
        }

        /// <summary>
        /// Validity after the wizard closed depends entirely on whether the picker's current
        /// service is still valid.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return ArcGisMapServicesViewModel.IsServiceStillValid();
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            var projectConfiguration = (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true)?.ProjectConfig;
            // Unlike the geometry page, this call passes a service type derived from the project
            // configuration's XSD version.
            ArcGisMapServicesViewModel.Reset(Wizard.ConfigurationProfile, Wizard.MessageDialogService, Wizard.NotificationService,projectConfiguration,  IsProjectChanged, () => { (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true).ProjectSave(); }, GetMapServiceType(projectConfiguration), (Wizard as CreateProjectWizard).WebOfficeService, true, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfConnectionManager, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID, false);
        }

        /// <summary>
        /// A major XSD version of 107 or above selects ArcGisSever, anything lower selects
        /// ArcGisRestService; for example, 107 gives ArcGisSever and 106 gives ArcGisRestService.
        /// The configuration is dereferenced here, so it must not be null.
        /// </summary>
        private ArcGisMapServiceType GetMapServiceType(IProjectConfiguration projectConfiguration)
        {
            if (VersionUtil.GetXsdVersionNumberMajor(projectConfiguration.XsdVersionNumber, true) >= 107)
                return ArcGisMapServiceType.ArcGisSever;
            else
                return ArcGisMapServiceType.ArcGisRestService;
        }

        /// <summary>
        /// A null anywhere along the chain counts as unchanged.
        /// </summary>
        private bool IsProjectChanged()
        {
            return ((Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true)?.HasChanges).GetValueOrDefault();
        }
    }
}

/*
 * Geometry service page of the create-project wizard; it reuses the SynOutput page logic but
 * targets GeometryServer services. On first opening it lists the geometry services discovered on
 * the server chosen on the map service page, selects one, and resets the ArcGIS service picker
 * with the GeometryServer type. The chosen service's URL, credentials and name go into the wizard
 * state through SetServiceState, where WizardFinish later reads them. The page lets the user move
 * on only once a URL is stored.
 */
using Ixvetia.Globalisation.Helper;
using System.Collections.Generic;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Component.Project;
using System.Linq;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.ArcGisApi.Model;
using System;
using Ixvetia.WebOffice;
using Ixvetia.Standalone.Component.Project.SpecialConfiguration;
using ArcGisMapServicesViewModel = Ixvetia.Standalone.Shared.Wizard.MapService.ArcGisMapServicesViewModel;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class GeometryServicePageViewModel : SynOutputServicePageViewModel
    {
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_GEOSERVICE"); }
        }

        public override ArcGisMapServiceType Type { get; } = ArcGisMapServiceType.GeometryServer;
        
        public GeometryServicePageViewModel() : base()
        {
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Services is rebuilt on the UI thread. When no geometry service was discovered, the
            // discovered-service option is disabled and a warning is shown.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                Services.Clear();
                DiscoveredServices.ForEach(s => Services.Add(s));
                ServiceDiscovered();

                if (Services.Count > 0)
                {
                    IsUseDiscoveredServiceEnabled = true;
                    IsUseDiscoveredService = true;
                }
                else
                {
                    IsUseDiscoveredServiceEnabled = false;
                    IsUseDiscoveredService = false;
                    Wizard.NotificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_GEOSERVICE_POSSIBLE_NOT_STARTED"), false, false);
                }
            }, false);

            // Any null link in this chain yields a null project configuration rather than an
            // exception.
            var projectConfiguration = (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true)?.ProjectConfig;
            ArcGisMapServicesViewModel.Reset(Wizard.ConfigurationProfile, Wizard.MessageDialogService, Wizard.NotificationService, projectConfiguration, IsProjectChanged, () => { (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true).ProjectSave(); }, Type, (Wizard as CreateProjectWizard).WebOfficeService, false, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfConnectionManager, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID, true);
        }

        public override bool IsNextPageAllowed()
        {
            return !string.IsNullOrEmpty(Wizard.State.SelectedGeoServiceUrl);
        }

        /// <summary>
        /// The setter stores the selection in wizard state before SelectService runs, so
        /// ServiceDiscovered can see a null written back.
        /// </summary>
        public override ArcGisRestService SelectedService
        {
            get { return Wizard.State.SelectedGeometryServiceSelectedService; }
            set
            {
                Wizard.State.SelectedGeometryServiceSelectedService = value;
                NotifyOfPropertyChange(() => SelectedService);
                SelectService(value);
            }
        }

        public override void SetServiceState(string url, string username, string password, string passwordDecrypted, string serviceName)
        {
            Wizard.State.SelectedGeoServiceUrl = url;
            Wizard.State.SelectedGeoServiceUsername = username;
            Wizard.State.SelectedGeoServicePassword = password;
            Wizard.State.SelectedGeoServicePasswordDecrypted = passwordDecrypted;
            Wizard.State.SelectedGeoServiceName = serviceName;
        }

        /// <summary>
        /// Filters the recursive service list that the map service page stored, comparing each type
        /// case-insensitively with the GeometryServer constant. Before a server has been chosen it
        /// returns an empty list.
        /// </summary>
        public override List<ArcGisRestService> DiscoveredServices
        {
            get
            {
            	if (Wizard.State.SelectedMapServiceServerServices?.ServicesRecursive == null)
                    return new List<ArcGisRestService>();
                return Wizard.State.SelectedMapServiceServerServices?.ServicesRecursive?.Where(s => string.Equals(s.Type?.ToLower(), ArcGisServerConstants.GEOMETRYSERVER?.ToLower()))?.ToList();
            }
        }

        /// <summary>
        /// Keeps an earlier choice by matching EndpointUrl. If that endpoint is no longer in
        /// Services, FirstOrDefault gives null and the setter writes null to state, so the second
        /// check picks the first service. An empty Services list leaves the selection null.
        /// </summary>
        public override void ServiceDiscovered()
        {
            if (Wizard.State.SelectedGeometryServiceSelectedService != null)
            {
                SelectedService = Services.FirstOrDefault(s => string.Equals(s.EndpointUrl, Wizard.State.SelectedGeometryServiceSelectedService.EndpointUrl));
            }
            
            if(Wizard.State.SelectedGeometryServiceSelectedService == null)
            {
                SelectedService = Services.FirstOrDefault();
            }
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

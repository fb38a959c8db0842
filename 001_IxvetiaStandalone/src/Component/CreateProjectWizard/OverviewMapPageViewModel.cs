/*
 * Backs the wizard page that chooses the project's overview map: no map, OpenStreetMap, a hosted
 * ArcGIS Online map with one of four sub-types, or a service picked on an ArcGIS Server. Each
 * radio-button property reads its checked state from Wizard.State and, when set to true, writes
 * the map type, the service information and the summary rows. The embedded service list raises
 * SelectedServiceChanged, and the handler copies that service into the state only while the ArcGIS
 * Server option is checked. The summary chapter is removed before the rows of a new choice are
 * written, so rows from an earlier choice do not remain.
 */
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;

// ReSharper disable once CheckNamespace
namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class OverviewMapPageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
    {
        public override string PageName => GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP");

        /// <summary>
        /// Service browser shown for the ArcGIS Server option; the constructor subscribes to its
        /// selection event, and OpenedFirstTimeOrPageNotValidAfterWizardClosed configures it
        /// through Reset.
        /// </summary>
        public ArcGisMapServicesViewModel ArcGisMapServicesViewModel { get; private set; } = new ArcGisMapServicesViewModel();

        public OverviewMapPageViewModel()
        {
            ArcGisMapServicesViewModel.SelectedServiceChanged += ArcGisMapServicesViewModel_SelectedServiceChanged;
        }

        private void ArcGisMapServicesViewModel_SelectedServiceChanged(
      string url,
      string name,
      bool isFederatedServer,
      string user,
      string password,
      string passwordDecrypted,
      bool isSetLayerMapping,
      ServiceItem services,
      ArcGisApi.Model.Map map,
      bool isDynamicServiceByTileInfo,
      bool isWebMercator)
        {
            // Selections in the service list are ignored unless the ArcGIS Server option is
            // checked, so browsing does not replace an OSM, ArcGIS Online or no-map choice held in
            // the state.
            if (!IsRadioButtonArcGisServierChecked)
                return;

            // IsNextPageAllowed reads this url, so an empty url keeps the ArcGIS Server option
            // from moving on.
            Wizard.State.SelectedOverviewMapServiceUrl = url;
            Wizard.State.SelectedOverviewMapServiceMap = map;

            HasChanges = true;

            // Layer identifiers are only filled when isSetLayerMapping is true, and stay null if
            // the map or its layer list is null. Each layer that is not an AnnotationSubLayer
            // becomes a tuple of (identifier, is standalone table, is group, is annotation); for
            // example a feature layer A, an annotation sublayer B and a table C give
            // [(A,false,..),(C,true,..)].
            Wizard.State.OverviewMapService =
                new Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ArcGisServiceInformation
                {
                    ServiceUrlRest = url,
                    IsDynamicServiceByTileInfo = false, // isDynamicServiceByTileInfo - set default to classic map service
                    ServiceNameRest = name,
                    ServiceUsername = user,
                    ServicePassword = password,
                    LayerIdentifiers =
                        isSetLayerMapping
                            ? map?.Layers?.Where(l => !(l is ArcGisApi.Model.AnnotationSubLayer)).Select(
                                l => new System.Tuple<string, bool, bool, bool>(l.LayerIdentifier,
                                    l is ArcGisApi.Model.StandaloneTableLayer, l.IsGroupLayer, l.IsAnnotationLayer)).ToList()
                            : null
                };

            // The chapter is cleared first, so a row written under another map type does not stay
            // beside the three ArcGIS Server rows below.
            Wizard.RemoveSummaryChaper(this, 
                "CREATE_PROJECT_WIZARD_OVERVIEWMAP");

            Wizard.SetSummaryValue(this,
                "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                "WIZARD_MAPSERVICE_ARCGIS_SERVICE_TYPE",
                $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISMAPSERVICE")}");

            // An empty or null url is shown as an empty string, not as "-" like the username row.
            Wizard.SetSummaryValue(this,
                "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                "WIZARD_MAPSERVICE_ARCGIS_SERVICE_URL",
                string.IsNullOrEmpty(url)
                    ? ""
                    : $"{url}");

            // Username row: no url gives "-", a federated server gives the localised no-password
            // text, an empty user gives "-", otherwise the user name; with url set, federated true
            // and user "bob", the federated text wins.
            Wizard.SetSummaryValue(this,
                "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                "WIZARD_MAPSERVICE_ARCGIS_SERVERS_USERNAME",
                string.IsNullOrEmpty(url)
                    ? "-"
                    : isFederatedServer
                        ? GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_NO_PASSWORD_FEDERATED")
                        : string.IsNullOrEmpty(user)
                            ? "-"
                            : $"{user}");

            Wizard.UpdateWizard();
        }

        /// <summary>
        /// Sub-type of the ArcGIS Online option. Setting true stores the sub-type, puts the hosted
        /// WTM service into OverviewMapService and writes the sub-type row; setting false only
        /// marks changes and notifies. OverviewMapType is not changed here;
        /// IsRadioButtonArcGisOnlineChecked does that and then calls this setter.
        /// </summary>
        public bool IsRadioButtonArcGisOnlineCheckedWTM
        {
            get => Wizard.State.OverviewMapArcGisOnlineType ==
                   OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WTM;
            set
            {
                // this test here looks weird, but we need it - it really is how the radio button works in XAML (two way binding is used) - so we need to update the value manually when the user is selecting the radiobutton via clicking !!!
                if (value)
                    Wizard.State.OverviewMapArcGisOnlineType = OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WTM;
                // Runs for false as well, so the button that loses the check in a radio group also
                // counts as a change.
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService =
                        Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ArcGisOnlineHostedServiceInformation
                            .GetArcGisOnlineServiceWTM();
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTM")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineCheckedWTM);
            }
        }

        /// <summary>
        /// Same pattern as the WTM option, with the WSM sub-type, service and label; it writes to
        /// the same summary key, so its row replaces the one of the other sub-types.
        /// </summary>
        public bool IsRadioButtonArcGisOnlineCheckedWSM
        {
            get => Wizard.State.OverviewMapArcGisOnlineType ==
                   OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WSM;
            set
            {
                // this test here looks weird, but we need it - it really is how the radio button works in XAML (two way binding is used) - so we need to update the value manually when the user is selecting the radiobutton via clicking !!!
                if (value)
                    Wizard.State.OverviewMapArcGisOnlineType = OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WSM;
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService =
                        Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ArcGisOnlineHostedServiceInformation
                            .GetArcGisOnlineServiceWSM();
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineCheckedWSM);
            }
        }

        /// <summary>
        /// Same pattern as the WTM option, with the WLGB sub-type, service and label.
        /// </summary>
        public bool IsRadioButtonArcGisOnlineCheckedWLGB
        {
            get => Wizard.State.OverviewMapArcGisOnlineType ==
                   OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WLGB;
            set
            {
                // this test here looks weird, but we need it - it really is how the radio button works in XAML (two way binding is used) - so we need to update the value manually when the user is selecting the radiobutton via clicking !!!
                if (value)
                    Wizard.State.OverviewMapArcGisOnlineType = OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WLGB;
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService =
                        Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ArcGisOnlineHostedServiceInformation
                            .GetArcGisOnlineServiceWLGB();

                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WLGB")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineCheckedWLGB);
            }
        }

        /// <summary>
        /// Same pattern as the WTM option, with the WDGB sub-type, service and label.
        /// </summary>
        public bool IsRadioButtonArcGisOnlineCheckedWDGB
        {
            get => Wizard.State.OverviewMapArcGisOnlineType ==
                   OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WDGB;
            set
            {
                // this test here looks weird, but we need it - it really is how the radio button works in XAML (two way binding is used) - so we need to update the value manually when the user is selecting the radiobutton via clicking !!!
                if (value)
                    Wizard.State.OverviewMapArcGisOnlineType = OverviewMapArcGisOnlineType.ARCGIS_ONLINE_WDGB;
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService =
                        Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ArcGisOnlineHostedServiceInformation
                            .GetArcGisOnlineServiceWDGB();
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WDGB")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineCheckedWDGB);
            }
        }

        /// <summary>
        /// Setting true stores the OSM service and type, then rebuilds the chapter with one heading
        /// row; setting false leaves the state unchanged.
        /// </summary>
        public bool IsRadioButtonOsmChecked
        {
            get => Wizard.State.OverviewMapType == OverviewMapType.OSM;
            set
            {
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService =
                        Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.OsmServiceInformation
                            .GetOsmService();
                    Wizard.State.OverviewMapType = OverviewMapType.OSM;
                    Wizard.RemoveSummaryChaper(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP");
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_OSM")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonOsmChecked);
            }
        }

        /// <summary>
        /// Setting true clears OverviewMapService, so no map service is kept; IsNextPageAllowed
        /// lets this choice pass at once.
        /// </summary>
        public bool IsRadioButtonNoneChecked
        {
            get => Wizard.State.OverviewMapType == OverviewMapType.NONE;
            set
            {
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapService = null;
                    Wizard.State.OverviewMapType = OverviewMapType.NONE;
                    Wizard.RemoveSummaryChaper(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP");
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_NONE")}");
                }

                NotifyOfPropertyChange(() => IsRadioButtonNoneChecked);
            }
        }

        /// <summary>
        /// Checking this option rebuilds the chapter with the heading row and then selects WTM as
        /// the sub-type. Because the chapter is removed before the WTM setter runs, the sub-type
        /// row it writes stays in the rebuilt chapter. Any sub-type chosen earlier is replaced by
        /// WTM each time this option is checked.
        /// </summary>
        public bool IsRadioButtonArcGisOnlineChecked
        {
            get => Wizard.State.OverviewMapType == OverviewMapType.ARCGIS_ONLINE;
            set
            {
                HasChanges = true;

                if (value)
                {
                    Wizard.State.OverviewMapType = OverviewMapType.ARCGIS_ONLINE;
                    Wizard.RemoveSummaryChaper(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP");
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISONLINE")}");

                    // select a default one after clicking on :-)
                    IsRadioButtonArcGisOnlineCheckedWTM = true;
                    NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineCheckedWTM);
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisOnlineChecked);
            }
        }

        /// <summary>
        /// Only the type and summary heading change here; the service picked in the list is then
        /// raised again, so OverviewMapService and the url follow that service.
        /// </summary>
        public bool IsRadioButtonArcGisServierChecked
        {
            get => Wizard.State.OverviewMapType == OverviewMapType.ARCGIS_SERVER;
            set
            {
                HasChanges = true;

                if (value)
                {
                    Wizard.RemoveSummaryChaper(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP");
                    // The type must be ARCGIS_SERVER before the next line re-raises the selection,
                    // because the handler's guard reads this type and would otherwise return
                    // without storing the service.
                    Wizard.State.OverviewMapType = OverviewMapType.ARCGIS_SERVER;
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        "CREATE_PROJECT_WIZARD_OVERVIEWMAP",
                        $"{GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_OVERVIEWMAP_ARCGISMAPSERVICE")}");
                    ArcGisMapServicesViewModel.ServiceName = ArcGisMapServicesViewModel.ServiceName;
                }

                NotifyOfPropertyChange(() => IsRadioButtonArcGisServierChecked);
            }
        }

        /// <summary>
        /// Only an ArcGIS Server choice with an empty url blocks the next page; for example
        /// ARCGIS_SERVER with url "" gives false, while OSM with url "" gives true.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            // if none of the above is true, the Overview map is always allowed.
            return Wizard.State.OverviewMapType != OverviewMapType.ARCGIS_SERVER || !string.IsNullOrEmpty(Wizard.State.SelectedOverviewMapServiceUrl);
        }

        /// <summary>
        /// Validity after the wizard was closed depends only on whether the service browser still
        /// accepts its selected service, whichever map type is chosen.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return ArcGisMapServicesViewModel.IsServiceStillValid();
        }

        public override void Opened()
        {
            // Accounts are reloaded on every opening, before the base class runs its opening
            // logic.
            ArcGisMapServicesViewModel.UpdateAccounts();

            base.Opened();
        }

        /// <summary>
        /// Each first opening, and each time the page is no longer valid, the choice falls back to
        /// no overview map and the service browser is set up again.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            IsRadioButtonNoneChecked = true;
            // The None setter only raises its own change, so the OSM button is refreshed here to
            // show its unchecked state.
            NotifyOfPropertyChange(() => IsRadioButtonOsmChecked);

            // Null-conditional chain; the project config passed to Reset is null when the wizard,
            // service, manager or tree view is missing.
            var bralemexProject = (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager
                ?.GetApplicationConfigTreeView()?.ProjectConfig;

            // The first callback reports unsaved changes in the configuration tree; the "== true"
            // turns a missing tree (null) into false. The second saves that tree. The browser is
            // reset for basemap services.
            ArcGisMapServicesViewModel.Reset(
                Wizard.ConfigurationProfile,
                Wizard.MessageDialogService,
                Wizard.NotificationService,
                bralemexProject,
                () =>
                    (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager
                    ?.GetApplicationConfigTreeView()?.HasChanges == true,
                () =>
                {
                    (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager
                        ?.GetApplicationConfigTreeView().ProjectSave();
                },
                ArcGisMapServiceType.Basemap, (Wizard as CreateProjectWizard).WebOfficeService,
                false,
                (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfConnectionManager,
                (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID
            );
        }
    }
}

/*
 * Lists the GIS services configured in an XML project document so a wizard step can offer them for
 * selection, filters them by text and service type, and loads the chosen service's map on a worker
 * thread. Reset must run first. It stores the profile, notification service, WCF manager, XSD
 * model and project document, reloads Services and the type list, and refills FilteredServices,
 * which a grouped collection view wraps. A selection change starts LoadExistingMap. For a JDBC
 * service whose tables have no queried fields, it shows a table picker, and picking a table starts
 * LoadExistingMapOfJdbc. Results reach subscribers through SelectedServiceChanged, where nulls
 * mean "clear". A shared millisecond timestamp lets only the most recently started load publish.
 */
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Data;

    using Ixvetia.ArcGisApi.Model;
    using Ixvetia.ArcGisApi.Model.ServiceInfo;
    using Ixvetia.ArcGisApi.WcfClient;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.HttpClient.ArcGisServer;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Crypto;
    using Ixvetia.Shared.Enums;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
    using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
    using Ixvetia.Standalone.Shared.Wizard.MapService.Service;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex.Model;
    using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
    using Ixvetia.XmlModel.Bralemex.Service;
    using Ixvetia.XmlModel.XsdModel;
    using StringConstants = System.String;

    #endregion

    public class SelectExistingMapServiceViewModel : GlobalisedScreen
    {
        #region Constructor and fields

        /// <summary>
        /// Error box owned by this view model. Each LoadExistingMap clears it with the
        /// parameterless Reset, and failed or unmatched loads fill it with a localised or exception
        /// message.
        /// </summary>
        private readonly WebOfficeErrorBoxViewModel webOfficeErrorBoxViewModel = new WebOfficeErrorBoxViewModel();

        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel => this.webOfficeErrorBoxViewModel;

        public SelectExistingMapServiceViewModel()
        {
            // The default view wraps this exact FilteredServices instance, so the collection is
            // only ever cleared and refilled, never replaced. Each item is grouped by its
            // ServiceGroup property.
            this._FilteredServicesView = CollectionViewSource.GetDefaultView(this.FilteredServices);
            this._FilteredServicesView.GroupDescriptions.Add(new PropertyGroupDescription("ServiceGroup"));
        }

        #endregion


        #region Properties

        /// <summary>
        /// Hash over the per-service hash values joined by newlines, used to tell whether the
        /// listed services have changed. Building it runs LoadExistingServices. Any failure yields
        /// an empty string instead of throwing.
        /// </summary>
        public string HashValueForStateChangedCheck
        {
            get
            {
                try
                {
                    // Reads the services again from the project document rather than using
                    // Services, so the hash follows the current document even without a new Reset.
                    // With no project document the list is empty and an empty string is hashed.
                    IEnumerable<string> hashList = 
                        this.LoadExistingServices().Select(d => d.HashValueForStateChangedCheck);

                    // A null hash result is turned into an empty string, so callers never receive
                    // null.
                    return new CryptoFacade().GetHashSum(string.Join(Environment.NewLine, hashList)) ?? StringConstants.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Set only through Reset, where it defaults to true.
        /// </summary>
        private bool _ForbidNotMappedServices;

        public bool ForbidNotMappedServices
        {
            get
            {
                return this._ForbidNotMappedServices;
            }

            private set
            {
                this._ForbidNotMappedServices = value;
            }
        }

        /// <summary>
        /// Source of both the service list and the existing layer mappings. While it is null,
        /// LoadExistingServices returns an empty list.
        /// </summary>
        private IXmlDocument _ProjectConfiguration;

        public IXmlDocument ProjectConfiguration
        {
            get
            {
                return this._ProjectConfiguration;
            }

            private set
            {
                this._ProjectConfiguration = value;
            }
        }

        private INotificationService _NotificationService;

        public INotificationService NotificationService
        {
            get
            {
                return this._NotificationService;
            }

            private set
            {
                this._NotificationService = value;
            }
        }

        private ConfigurationProfile _ConfigurationProfile;

        public ConfigurationProfile ConfigurationProfile
        {
            get
            {
                return this._ConfigurationProfile;
            }

            private set
            {
                this._ConfigurationProfile = value;
            }
        }

        /// <summary>
        /// When null, LoadMapOfSelectedService returns null without contacting any service.
        /// </summary>
        private Guid? _HttpInstanceId;

        public Guid? HttpInstanceId
        {
            get
            {
                return this._HttpInstanceId;
            }

            private set
            {
                this._HttpInstanceId = value;
            }
        }

        private IWcfConnectionManager _WcfConnectionManager;

        public IWcfConnectionManager WcfConnectionManager
        {
            get
            {
                return this._WcfConnectionManager;
            }

            private set
            {
                this._WcfConnectionManager = value;
            }
        }

        /// <summary>
        /// Full unfiltered service list. The readonly instance is refilled in place by Reset and is
        /// the input to UpdateFilteredServices.
        /// </summary>
        private readonly List<ServiceInformationDto> _Services = new List<ServiceInformationDto>();

        public List<ServiceInformationDto> Services
        {
            get
            {
                return this._Services;
            }
        }

        /// <summary>
        /// Filtered subset shown through FilteredServicesView. It is refilled in ServiceUrlRest
        /// order on every filter change.
        /// </summary>
        private readonly ObservableCollection<ServiceInformationDto> _FilteredServices =
            new ObservableCollection<ServiceInformationDto>();

        public ObservableCollection<ServiceInformationDto> FilteredServices
        {
            get
            {
                return this._FilteredServices;
            }
        }

        private readonly ICollectionView _FilteredServicesView;

        public ICollectionView FilteredServicesView
        {
            get
            {
                return this._FilteredServicesView;
            }
        }


        /// <summary>
        /// Choices for FilterService. The leading empty entry stands for "no type filter", because
        /// an empty FilterService lets every service through.
        /// </summary>
        private readonly ObservableCollection<string> _AvailableServiceTypes = new ObservableCollection<string>();

        public ObservableCollection<string> AvailableServiceTypes
        {
            get
            {
                return this._AvailableServiceTypes;
            }
        }

        /// <summary>
        /// Schema choices for FilterJdbcSchema. They are rebuilt from the loaded tables with an
        /// empty first entry that means "all schemas".
        /// </summary>
        private readonly ObservableCollection<string> _AvailableJdbcSchemas = new ObservableCollection<string>();

        public ObservableCollection<string> AvailableJdbcSchemas
        {
            get
            {
                return this._AvailableJdbcSchemas;
            }
        }

        /// <summary>
        /// Plain setter with no change notification. Loading the selected service is started
        /// separately through SelectedArcGisServiceChanged.
        /// </summary>
        private ServiceInformationDto _SelectedService;

        public ServiceInformationDto SelectedService
        {
            get
            {
                return this._SelectedService;
            }
            
            set
            {
                this._SelectedService = value;
            }
        }

        private JdbcTable _SelectedJdbcTable;

        public JdbcTable SelectedJdbcTable
        {
            get
            {
                return this._SelectedJdbcTable;
            }

            set
            {
                this._SelectedJdbcTable = value;
            }
        }

        /// <summary>
        /// Replaced as a whole by LoadExistingMap when a JDBC table list is loaded.
        /// FilteredJdbcTables is derived from it.
        /// </summary>
        private List<JdbcTable> _JdbcTables = new List<JdbcTable>();

        public List<JdbcTable> JdbcTables
        {
            get
            {
                return this._JdbcTables;
            }

            set
            {
                this._JdbcTables = value;
            }
        }

        private readonly ObservableCollection<JdbcTable> _FilteredJdbcTables =
            new ObservableCollection<JdbcTable>();

        public ObservableCollection<JdbcTable> FilteredJdbcTables
        {
            get
            {
                return this._FilteredJdbcTables;
            }
        }

        public bool IsSelectedServiceArcGisService
        {
            get
            {
                return this.SelectedService is ArcGisServiceInformation;
            }
        }

        /// <summary>
        /// Subscribers receive null for all three arguments when the current result must be
        /// cleared. Otherwise they receive the selected service, its loaded map and the mappings
        /// already stored for it.
        /// </summary>
        public delegate void SelectedExistingServiceChangedEvent(ServiceInformationDto service, Map loadedMap, List<IXmlElement> existingLayerMapping);

        public event SelectedExistingServiceChangedEvent SelectedServiceChanged;

        /// <summary>
        /// Set to the selected service's REST URL at the start of every LoadExistingMap call.
        /// </summary>
        public string _TotalUrl = StringConstants.Empty;

        public string TotalUrl
        {
            get
            {
                return this._TotalUrl;
            }

            private set
            {
                this._TotalUrl = value;
                this.NotifyOfPropertyChange(() => this.TotalUrl);
            }
        }

        private string _FilterText = StringConstants.Empty;

        public string FilterText
        {
            get
            {
                return this._FilterText;
            }
            
            // The list is refiltered before the change is announced, so bindings reading
            // FilteredServices already see the new subset.
            set
            {
                this._FilterText = value;
                this.UpdateFilteredServices();
                this.NotifyOfPropertyChange(() => this.FilterText);
            }
        }

        private string _FilterService = StringConstants.Empty;

        public string FilterService
        {
            get
            {
                return this._FilterService;
            }

            // Matched against the end of each service URL, or against the WFS and JDBC type
            // constants; see UpdateFilteredServices.
            set
            {
                this._FilterService = value;
                this.UpdateFilteredServices();
                this.NotifyOfPropertyChange(() => this.FilterService);
            }
        }

        private string _FilterJdbcSchema = StringConstants.Empty;

        public string FilterJdbcSchema
        {
            get
            {
                return this._FilterJdbcSchema;
            }

            // Changing the schema or the table text rebuilds FilteredJdbcTables from JdbcTables on
            // the UI thread.
            set
            {
                this._FilterJdbcSchema = value;
                this.UpdateFilteredJdbcTables();
                this.NotifyOfPropertyChange(() => this.FilterJdbcSchema);
            }
        }

        private string _FilterJdbcTablesText = StringConstants.Empty;

        public string FilterJdbcTablesText
        {
            get
            {
                return this._FilterJdbcTablesText;
            }

            set
            {
                this._FilterJdbcTablesText = value;
                this.UpdateFilteredJdbcTables();
                this.NotifyOfPropertyChange(() => this.FilterJdbcTablesText);
            }
        }

        /// <summary>
        /// Bound busy flag. LoadExistingMap sets it to true, and whichever load is still the latest
        /// sets it back to false.
        /// </summary>
        public bool _IsServiceLoading;

        public bool IsServiceLoading
        {
            get
            {
                return this._IsServiceLoading;
            }

            private set
            {
                this._IsServiceLoading = value;
                this.NotifyOfPropertyChange(() => this.IsServiceLoading);
            }
        }

        /// <summary>
        /// Start time of the most recently started load, shared by both load methods across worker
        /// threads. Each load keeps its own copy and publishes only while the two values are still
        /// equal.
        /// </summary>
        private long _latestTimeStamp = TimeHelper.ToUnixTimestampMs();

        #endregion

        #region Event handler

        /// <summary>
        /// When true, the table picker is shown instead of a map. LoadExistingMap and Reset set it
        /// to false, and it becomes true only for a metadata-only JDBC result.
        /// </summary>
        public bool _IsShowJdbcTableSelection;

        public bool IsShowJdbcTableSelection
        {
            get
            {
                return this._IsShowJdbcTableSelection;
            }

            set
            {
                this._IsShowJdbcTableSelection = value;
                this.NotifyOfPropertyChange(() => this.IsShowJdbcTableSelection);
            }
        }

        #endregion

        #region XsdModel

        private IXsdModelBase _XsdModel;

        public IXsdModelBase XsdModel
        {
            get
            {
                return this._XsdModel;
            }
            private set
            {
                this._XsdModel = value;
            }
        }


        /// <summary>
        /// Passed unchanged to GetServices when the service list is loaded.
        /// </summary>
        private IProjectConfiguration _ApplicationConfigurationForLoadingFederatedCredentials;
        private bool _AddWfsServices;
        private bool _AddJdbcServices;
        /// <summary>
        /// When true, feature services are dropped from the list and FEATURESERVER is left out of
        /// the type choices.
        /// </summary>
        private bool _IsOnlyMapServices;

        public bool AddWfsServices
        {
            get
            {
                return this._AddWfsServices;
            }

            private set
            {
                this._AddWfsServices = value;
            }
        }

        public bool AddJdbcServices
        {
            get
            {
                return this._AddJdbcServices;
            }

            private set
            {
                this._AddJdbcServices = value;
            }
        }

        public bool IsOnlyMapServices
        {
            get
            {
                return this._IsOnlyMapServices;
            }

            private set
            {
                this._IsOnlyMapServices = value;
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Runs on the thread pool without awaiting. Exceptions from the load itself are handled
        /// inside LoadExistingMapOfJdbc.
        /// </summary>
        public void SelectedJdbcTableChanged()
        {
            Task.Run(this.LoadExistingMapOfJdbc);
        }

        public void SelectedArcGisServiceChanged()
        {
            Task.Run(this.LoadExistingMap);
        }

        /// <summary>
        /// Builds a service description from the selected DTO through the factory and loads it with
        /// ConnectionService. For JDBC, a null table array asks only for the metadata of all
        /// tables, which yields the picker list. A non-null array restricts the load to those
        /// tables and drops the metadata-only flag. Returns null if there is no selection or no
        /// HTTP instance id.
        /// </summary>
        private Map LoadMapOfSelectedService(string[] jdbcTables = null)
        {
            if (this.SelectedService == null || this.HttpInstanceId == null)
            {
                return null;
            }

            EsriHttpServiceInfoFactory factory = new EsriHttpServiceInfoFactory();

            BaseServiceInfo serviceInfo = factory.GetHttpService(this.SelectedService);

            if (serviceInfo is JdbcServiceInfo jdbcServiceInfo)
            {
                if (jdbcTables == null)
                {
                    jdbcServiceInfo.IsLoadMetaOfAllTablesOnly = true;
                }
                else
                {
                    jdbcServiceInfo.IsLoadMetaOfAllTablesOnly = false;
                    jdbcServiceInfo.Tables = jdbcTables;
                }
            }

            ConnectionService connectionService = new ConnectionService();

            Map loadedMap = connectionService.LoadMap(
                this.ConfigurationProfile,
                this.NotificationService,
                this.WcfConnectionManager,
                this.HttpInstanceId.Value,
                serviceInfo);

            return loadedMap;
        }

        public void UpdateFilteredJdbcTables()
        {
            // Runs on the UI thread because the collection is bound to the view, and
            // LoadExistingMap calls this method from a worker thread.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => {
                this.FilteredJdbcTables.Clear();

                this.JdbcTables
                    .Where(d =>
                    {
                        // The schema must match exactly, ignoring case. For example, filter "GIS"
                        // matches "gis" but not "gis_archive". An empty filter keeps every table.
                        if (!string.IsNullOrEmpty(this.FilterJdbcSchema))
                        {
                            return string.Equals(
                                d?.FullSchemaName?.ToLower(),
                                this.FilterJdbcSchema?.ToLower());
                        }

                        return true;
                    })
                    .Where(d =>
                    {
                        if (!string.IsNullOrEmpty(this.FilterJdbcTablesText))
                        {
                            // Case-insensitive substring match on LayerIdentifier. While the text
                            // is set, tables with a null identifier are excluded because the
                            // comparison with true fails.
                            return d?.LayerIdentifier?.ToLower()?.Contains(this.FilterJdbcTablesText?.ToLower()) == true;
                        }

                        return true;
                    })
                    .ToList()
                    .ForEach(d => this.FilteredJdbcTables.Add(d));

            });
        }

        /// <summary>
        /// Rebuilds FilteredServices from _Services, ordered by ServiceUrlRest, on the calling
        /// thread. Both filters must pass, and an empty filter passes everything.
        /// </summary>
        public void UpdateFilteredServices()
        {
            this.FilteredServices.Clear();

            this._Services
                .OrderBy(d => d.ServiceUrlRest)
                .Where(
                    (ServiceInformationDto d) =>
                    {
                        if (!string.IsNullOrEmpty(this.FilterText))
                        {
                            // The trimmed, lower-cased text may occur in the REST URL, the REST
                            // name or the current name. For example, " Roads " matches a URL
                            // ending in "/roads/MapServer".
                            return d.ServiceUrlRest?.ToLower()?.Contains(this.FilterText?.ToLower()?.Trim()) == true ||
                                d.ServiceNameRest?.ToLower()?.Contains(this.FilterText?.ToLower()?.Trim()) == true ||
                                d.ServiceNameCurrently?.ToLower()?.Contains(this.FilterText?.ToLower()?.Trim()) == true;
                        }

                        return true;
                    })
                .Where((ServiceInformationDto d) =>
                {
                    if (!string.IsNullOrEmpty(this.FilterService))
                    {
                        // Because && binds tighter than ||, each type constant is paired with its
                        // own DTO check. For example, filter "MapServer" matches a URL ending in
                        // "/roads/mapserver", while the WFS constant matches only
                        // WfsServiceInformation items.
                        return d.ServiceUrlRest?.ToLower()?.EndsWith(this.FilterService?.ToLower()?.Trim()) == true ||
                            string.Equals(
                                this.FilterService?.ToLower()?.Trim(),
                                BralemexSchemaGisServicesService.SERVICE_TYPE_WFS) && d is WfsServiceInformation ||
                            string.Equals(
                                this.FilterService?.ToLower()?.Trim(),
                                BralemexSchemaGisServicesService.SERVICE_TYPE_JDBC) && d is JdbcServiceInformation;
                    }

                    return true;
                })
                .ToList()
                .ForEach(d => this.FilteredServices.Add(d));

            // If the selection is no longer listed, or nothing is selected, subscribers are told
            // to clear. SelectedService itself is left unchanged.
            if (!this.FilteredServices.Contains(this.SelectedService))
            {
                this.SelectedServiceChanged?.Invoke(null, null, null);
            }
        }

        /// <summary>
        /// Looks up the mappings already stored in the project document for the selected service.
        /// ArcGIS services use their ServiceId and feature-service flag, and WFS services use their
        /// ServiceId. Any other service type gets an empty list.
        /// </summary>
        private List<IXmlElement> LoadExistingMapOfArcGisService()
        {
            if (this.SelectedService is ArcGisServiceInformation serviceDto)
            {
                BralemexSchemaGisServicesService service = new BralemexSchemaGisServicesService();

                IEnumerable<IXmlElement> existingLayerMapping =
                    service.GetXmlLayerMappingsByServiceID(
                        this._ProjectConfiguration,
                        this.SelectedService.ServiceId,
                        serviceDto.IsFeatureService);

                // Materialises the lookup into a list so the caller can check Count.
                return existingLayerMapping.Select(d => d).ToList();
            }

            if (this.SelectedService is WfsServiceInformation)
            {
                BralemexSchemaWfsService service = new BralemexSchemaWfsService();

                return service.GetXmlFeatureTypeMappingsByServiceID(
                    this._ProjectConfiguration,
                    this.SelectedService.ServiceId);
            }

            return new List<IXmlElement>();
        }

        /// <summary>
        /// Returns an empty list while there is no project document. Otherwise ConfigurationProfile
        /// must be set, because its ProjectLanguage is read. GetServices yields key/value pairs,
        /// and only the values are kept.
        /// </summary>
        private List<ServiceInformationDto> LoadExistingServices()
        {
            if (this._ProjectConfiguration == null)
            {
                return new List<ServiceInformationDto>();
            }

            BralemexSchemaGisServicesService service = new BralemexSchemaGisServicesService();

            IEnumerable<ServiceInformationDto> exisingServices = service.GetServices(
                this.ConfigurationProfile.ProjectLanguage,
                this.XsdModel,
                this._ProjectConfiguration,
                true,
                true,
                this._ApplicationConfigurationForLoadingFederatedCredentials,
                this.AddWfsServices,
                this.AddJdbcServices)
                .Select(d => d.Value)
                .OrderBy(d => d.ServiceUrlRest)
                .Where((ServiceInformationDto d) =>
                {
                    if (d is ArcGisServiceInformation arcGisServiceInformation)
                    {
                        // Only an ArcGIS feature service is dropped, and only while
                        // IsOnlyMapServices is true. Map services and non-ArcGIS services are
                        // always kept.
                        return this.IsOnlyMapServices && arcGisServiceInformation.IsFeatureService ? false : true;
                    }

                    return true;
                });

            return exisingServices.ToList();
        }

        /// <summary>
        /// Entry point that has to run before any load. The fields are assigned first because
        /// LoadExistingServices reads the XSD model, profile, credentials configuration and flags.
        /// Existing filter values are not cleared and still apply to the new list.
        /// </summary>
        public void Reset(
            INotificationService notificationService,
            ConfigurationProfile configurationProfile,
            IWcfConnectionManager wcfConnectionManager,
            IXsdModelBase xsdModel,
            IXmlDocument projectConfiguration,
            IProjectConfiguration applicationConfigurationForLoadingFederatedCredentials,
            Guid? httpInstanceId = null,
            bool isOnlyMapServices = false,
            bool forbidNotMappedServices = true,
            bool addWfsServices = false,
            bool addJdbcServices = false)
        {
            this._ApplicationConfigurationForLoadingFederatedCredentials = applicationConfigurationForLoadingFederatedCredentials;
            this.AddWfsServices = addWfsServices;
            this.AddJdbcServices = addJdbcServices;
            this.IsOnlyMapServices = isOnlyMapServices;
            this.IsShowJdbcTableSelection = false;

            this.XsdModel = xsdModel;
            this.ForbidNotMappedServices = forbidNotMappedServices;
            this.ProjectConfiguration = projectConfiguration;
            this.NotificationService = notificationService;
            this.ConfigurationProfile = configurationProfile;
            this.HttpInstanceId = httpInstanceId;
            this.WcfConnectionManager = wcfConnectionManager;

            // Cleared and refilled in place because the list instance is readonly and exposed.
            this.Services.Clear();
            this.LoadExistingServices().ForEach(d => this.Services.Add(d));
            this.InitAvailableServiceTypes(isOnlyMapServices, addWfsServices, addJdbcServices);

            // Runs last, after Services is filled. If the previous selection is not in the new
            // list, it raises SelectedServiceChanged with nulls.
            this.UpdateFilteredServices();
        }

        /// <summary>
        /// Rebuilds the type choices in a fixed order. For example, isOnlyMapServices false with
        /// only addWfsServices true gives an empty entry, MAPSERVER, FEATURESERVER and then WFS.
        /// </summary>
        private void InitAvailableServiceTypes(
            bool isOnlyMapServices,
            bool addWfsServices,
            bool addJdbcServices)
        {
            this.AvailableServiceTypes.Clear();
            this.AvailableServiceTypes.Add(StringConstants.Empty);
            this.AvailableServiceTypes.Add(ArcGisServerConstants.MAPSERVER);

            if (!isOnlyMapServices)
            {
                this.AvailableServiceTypes.Add(ArcGisServerConstants.FEATURESERVER);
            }

            if (addWfsServices)
            {
                this.AvailableServiceTypes.Add(BralemexSchemaGisServicesService.SERVICE_TYPE_WFS);
            }

            if (addJdbcServices)
            {
                this.AvailableServiceTypes.Add(BralemexSchemaGisServicesService.SERVICE_TYPE_JDBC);
            }
        }


        /// <summary>
        /// Loads only the table picked in the JDBC picker and publishes it with an empty mapping
        /// list. It needs both a selected service and a selected table, and any other call does
        /// nothing.
        /// </summary>
        private void LoadExistingMapOfJdbc()
        {
            if (this.SelectedService != null && this.SelectedJdbcTable != null)
            {
                IsServiceLoading = false;

                // Claims the latest-load slot, so an older load still running will neither publish
                // nor report its error.
                long thisTimeStamp = _latestTimeStamp = TimeHelper.ToUnixTimestampMs();

                try
                {
                    // A one-element table array makes LoadMapOfSelectedService load that table
                    // instead of metadata only.
                    Map loadedMap = this.LoadMapOfSelectedService(new[] { this.SelectedJdbcTable.LayerIdentifier });
                    
                    if (thisTimeStamp == _latestTimeStamp)
                    {
                        this.SelectedServiceChanged(this.SelectedService, loadedMap, new List<IXmlElement>());

                        IsServiceLoading = false;
                    }
                }
                catch (Exception ex)
                {
                    if (thisTimeStamp == _latestTimeStamp)
                    {
                        this.WebOfficeErrorBoxViewModel.Reset(
                            this.ConfigurationProfile,
                            ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when there is a subscriber and a selection. It first clears the previous
        /// result, hides the table picker and empties the error box, so a slow load never shows
        /// stale content.
        /// </summary>
        private void LoadExistingMap()
        {
            if (this.SelectedServiceChanged != null && this.SelectedService != null)
            {
                this.IsShowJdbcTableSelection = false;
                this.SelectedServiceChanged(null, null, null);

                // Claims the latest-load slot for this call.
                long thisTimeStamp = _latestTimeStamp = TimeHelper.ToUnixTimestampMs();

                this.TotalUrl = this.SelectedService.ServiceUrlRest;

                IsServiceLoading = true;
                this.WebOfficeErrorBoxViewModel.Reset();

                try
                {
                    Map loadedMap = this.LoadMapOfSelectedService();

                    // If a newer load has started meanwhile, this result is dropped silently, and
                    // IsServiceLoading is left to that newer load.
                    if (thisTimeStamp == _latestTimeStamp)
                    {
                        if (loadedMap.MapType == MapType.JdbcTableMap)
                        {
                            IEnumerable<JdbcTable> existingTables =
                                loadedMap.Layers.OfType<JdbcTable>();

                            // Because no table list was passed, a JDBC load returns only metadata,
                            // and no table then has queried fields. In that case the picker is
                            // shown instead of a map, and the method returns before anything is
                            // published.
                            if (!existingTables.Any(d => d.IsFieldsQueriedFromService))
                            {
                                this.IsShowJdbcTableSelection = true;
                                this.JdbcTables = loadedMap.Layers.OfType<JdbcTable>().ToList();
                                DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                                    () =>
                                    {
                                        // Schema choices are rebuilt on the UI thread with an
                                        // empty first entry, followed by each distinct schema name
                                        // once.
                                        this.AvailableJdbcSchemas.Clear();
                                        this.AvailableJdbcSchemas.Add(StringConstants.Empty);

                                        this.JdbcTables.Select(d => d.FullSchemaName).Distinct().ToList().ForEach(
                                            d => this.AvailableJdbcSchemas.Add(d));
                                    });
                                this.UpdateFilteredJdbcTables();
                                IsServiceLoading = false;
                                return;
                            }
                        }

                        this.IsShowJdbcTableSelection = false;

                        // Existing mappings decide whether the loaded service matches the project.
                        List<IXmlElement> existingLayerMapping = this.LoadExistingMapOfArcGisService();

                        // With no stored mapping, every service type except WFS shows the
                        // localised "no matching map" message and clears subscribers. WFS services
                        // are published even with an empty mapping list.
                        if ((existingLayerMapping == null || existingLayerMapping.Count == 0) &&
                            !(this.SelectedService is WfsServiceInformation))
                        {
                            this.WebOfficeErrorBoxViewModel.Reset(
                                this.ConfigurationProfile,
                                GlobalisationHelper.LocaliseString(GisServicesOptionalMessageKeys.NO_SELECTED_SERVICE_MATCHING_WEBOFFICE_MAP));

                            IsServiceLoading = false;

                            this.SelectedServiceChanged(null, null, null);

                            return;
                        }

                        // Successful publish: service, map and stored mappings go to subscribers,
                        // and then the busy flag is cleared.
                        this.SelectedServiceChanged(this.SelectedService, loadedMap, existingLayerMapping);

                        IsServiceLoading = false;
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures from loading and from subscriber handlers called inside the
                    // try. Only the latest load shows the message, clears the busy flag and tells
                    // subscribers to clear.
                    if (thisTimeStamp == _latestTimeStamp)
                    {
                        this.WebOfficeErrorBoxViewModel.Reset(
                            this.ConfigurationProfile,
                            ex.Message);

                        IsServiceLoading = false;
                        this.SelectedServiceChanged(null, null, null);
                    }
                }
            }
        }

        #endregion
    }
}

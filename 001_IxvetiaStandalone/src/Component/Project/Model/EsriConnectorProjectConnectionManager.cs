/*
 * Keeps track of which maps, open in connected desktop GIS clients or in the local HTTP service,
 * are bound to services of the current project. It also keeps the connected, available and
 * not-connected sets in step with the project configuration. LoadWcfConnectedServiceIDs is the
 * central refresh. On a background task it asks each available WCF connection for its opened maps
 * and resolves each map to project services. It then prunes duplicates and vanished services, adds
 * new matches, rebuilds the available and not-connected collections, notifies the user, and
 * refreshes TOC mappings and view-model flags. ConnectServiceAndShowDialogIfNeeded and
 * DisconnectService let the user bind or unbind a mapping by hand; they record disconnections that
 * later refreshes consult, and both end by starting a refresh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.LayerTableMapping;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XsdModel;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.Project.Model
{
    /// <summary>
    /// Shared state lives in _EsriConnections, which is mutated under its own lock, in the
    /// available and not-connected collections, and in the two disconnected-id lists. These are
    /// read and written both from caller threads and from the refresh task.
    /// </summary>
    public class EsriConnectorProjectConnectionManager
    {
        #region Dependency Injection
        private ILog _Logger = new DefaultLoggerAdapter<EsriConnectorProjectConnectionManager>();
        /// <summary>
        /// These properties are set by Unity property injection after construction, so they are
        /// still null while the constructor runs; the constructor therefore only builds the helper
        /// objects and touches none of them.
        /// </summary>
        [Dependency]public ConfigurationProfile ConfigurationProfile { get; set; }
        [Dependency]public IWcfConnectionManager WcfConnectionManager { get; set; }
        [Dependency]public INotificationService NotificationService { get; set; }
        [Dependency]public IEventAggregator EventAggregator { get; set; }
        [Dependency]public EsriConnectorProjectEventServiceToc EsriConnectorProjectEventServiceToc { get; set; }
        [Dependency]public EsriConnectorProjectEventServiceCommon EsriConnectorProjectEventServiceCommon { get; set; }
        [Dependency]public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }
        [Dependency]public LayerTableMappingViewModel LayerTableMappingViewModel { get; set; }
        [Dependency]public WcfServerHttpService WcfServerHttpService { get; set; }
        [Dependency]public UserManagementService UserManagementService { get; set; }
        #endregion

        public EsriConnectorProjectConnectionManagerConnectorInformation EsriConnectorProjectConnectionManagerConnectorInformation { get; private set; }
        public EsriConnectorProjectConnectionEventManager EsriConnectorProjectConnectionEventManager { get; private set; }
        public EsriConnectorProjectConnectionManagerState EsriConnectorProjectConnectionManagerState { get; private set; }
        /// <summary>
        /// Each helper receives this instance, so it can reach the injected services and the
        /// connection lists once injection has completed.
        /// </summary>
        public EsriConnectorProjectConnectionManager()
        {
            EsriConnectorProjectConnectionEventManager = new EsriConnectorProjectConnectionEventManager(this);
            EsriConnectorProjectConnectionManagerConnectorInformation = new EsriConnectorProjectConnectionManagerConnectorInformation(this);
            EsriConnectorProjectConnectionManagerState = new EsriConnectorProjectConnectionManagerState(this);
        }

        #region Variables
        /// <summary>
        /// Serialises the body of every refresh task, so at most one refresh at a time reads and
        /// rewrites the connection collections.
        /// </summary>
        private readonly object _LoadWcfConnectedServiceIDsLock = new object();
        /// <summary>
        /// Maps a project path (an empty string stands in for a null path) to the Unix-millisecond
        /// time of the most recent refresh request. A queued refresh whose own stamp is no longer
        /// stored here has been superseded and skips its work.
        /// </summary>
        private ConcurrentDictionary<string, double> _LoadWcfConnectedServiceIDsLastTime = new ConcurrentDictionary<string, double>();
        /// <summary>
        /// Every mapping found in the last refresh, matched or not. It is replaced with a new
        /// instance on each refresh rather than cleared, which is why the field is not readonly.
        /// </summary>
        private SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping> _EsriConnectionsAvailable = new SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping>();
        /// <summary>
        /// Mappings currently connected to project services. This instance is never replaced; it is
        /// cleared and changed in place, mostly inside lock blocks on itself.
        /// </summary>
        private readonly SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping> _EsriConnections = new SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping>();
        /// <summary>
        /// Builds a new list under the lock, skipping null entries, so callers can enumerate or
        /// filter it without holding the lock. The mapping objects inside are the same instances
        /// that the collection holds.
        /// </summary>
        public List<EsriConnectorProjectConnectionServiceMapping> EsriConnectionsThreadSafeCopy
        {
            get
            {
                lock (_EsriConnections)
                {
                    return _EsriConnections
                            .Where(c => c != null)
                        .ToList();
                }
            }
        }
        /// <summary>
        /// Available mappings that have no connected mapping with the same instance GUID and map
        /// id; it is replaced wholesale at the end of each refresh.
        /// </summary>
        private SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping> _EsriConnectionsNotConnected = new SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping>();
        public SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping> EsriConnectionsNotConnected { get { return _EsriConnectionsNotConnected; } }
        /// <summary>
        /// Project services that no connected mapping points to, keyed by service id.
        /// UpdateNotConnectedProjectServices rebuilds it as a new dictionary each time.
        /// </summary>
        private Dictionary<string, ServiceInformationDto> _NotConnectedProjectServices = new Dictionary<string, ServiceInformationDto>();
        public Dictionary<string, ServiceInformationDto> NotConnectedProjectServices { get { return _NotConnectedProjectServices; } }
        /// <summary>
        /// Map ids and service ids that the user disconnected by hand. DisconnectService adds to
        /// them and ConnectService removes from them. The refresh consults them so automatic
        /// matching does not reconnect a non-HTTP map the user dropped, and so an HTTP mapping for
        /// a dropped service may be re-added.
        /// </summary>
        private readonly List<Guid> _disconnectedMapIds = new List<Guid>();
        private readonly List<string> _disconnectedServiceIds = new List<string>();
        #endregion

        #region Methods
        /// <summary>
        /// Empties all connection state; the refresh calls it on first load and when the project
        /// XML model is missing. Only _EsriConnections is cleared under its lock.
        /// </summary>
        public void ResetConnections()
        {
            _EsriConnectionsAvailable.Clear();
            lock (_EsriConnections)
            {
                _EsriConnections.Clear();
            }
            _EsriConnectionsNotConnected.Clear();
            _NotConnectedProjectServices.Clear();
            _disconnectedMapIds.Clear();
            _disconnectedServiceIds.Clear();
        }
        /// <summary>
        /// Pushes the project's service list to the local HTTP service. It returns at once in idle
        /// mode, without the schema service or a configuration document, or when the REST service
        /// is disabled in the profile. The work itself runs as a fire-and-forget task, so the
        /// caller does not wait for it.
        /// </summary>
        public void RefreshHttpServices(IProjectConfiguration applicationProjectConfiguration, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, bool forceHttpReload)
        {
            if (Configuration.IsIdleMode)
                return;

            if (BralemexSchemaGisServicesService == null || projectConfiguration == null || !ConfigurationProfile.IsWebOfficeRestServiceEnabled)
                return;

            Task.Run(() =>
            {
                try
                {
                    // Service information is read from both the project document and the
                    // application configuration; only the values are kept, the service id keys are
                    // dropped.
                    var services = BralemexSchemaGisServicesService.GetServices(ConfigurationProfile.ProjectLanguage, xsdModel, projectConfiguration, false, false, applicationProjectConfiguration, false, false)
                        .Select(s => s.Value)
                        .ToList();

                    // Requests the HTTP connection of the local HTTP service instance; if none
                    // comes back, nothing is sent.
                    var wcfConnection = WcfConnectionManager.GetHttpConnection(WcfServerHttpService.InstanceID, 3);

                    if (wcfConnection != null)
                    {
                        wcfConnection.GetNewServiceManagerServiceClient().Using((ServiceManagerServiceClient channel) =>
                        {
                            // Each service is converted by the HTTP factory; results that are not
                            // BaseServiceInfo instances, null included, are discarded by OfType
                            // before the list is sent.
                            var list = services.Select(s =>
                                    new EsriHttpServiceInfoFactory().GetHttpService(s))
                                .OfType<BaseServiceInfo>()
                                .ToList();

                            // forceHttpReload is passed through unchanged, together with the
                            // profile, so the server side decides whether to rebuild even an
                            // unchanged list.
                            channel.RenewServiceList(ConfigurationProfile, list.ToArray(), forceHttpReload);
                        });
                    }
                }
                catch (Exception e)
                {
                    // Failures are only reported as an error notification; nothing is rethrown
                    // because the caller has already returned.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, "RefreshHttpServices(): Error while loading services from configuration/application-configuration: " + e.Message);
                }
            });
        }
        /// <summary>
        /// Binds mapping c to serviceId, then connects the service's sibling services to other
        /// not-connected mappings of the same map. It then reports everything connected in one
        /// notice, lets the TOC dialog run, removes the connected services from the available set
        /// and finally starts a refresh, passing reloadDoneAction on.
        /// </summary>
        public void ConnectServiceAndShowDialogIfNeeded(
            ProjectViewModel pvm
            , IProjectConfiguration applicationProjectConfiguration
            , IProjectConfiguration projectConfiguration
            , string projectPath
            , string serviceId
            , EsriConnectorProjectConnectionServiceMapping c
            , Action reloadDoneAction = null
        )
        {
            var connections = new List<EsriConnectorProjectConnectionServiceMapping>() { c };
            // A private copy of the not-connected list; removing from it only stops one mapping
            // from being reused for two services during this call.
            var notConnected = EsriConnectionsNotConnected.ToList();
            // When c belongs to a different service, a not-connected mapping of the same map that
            // already carries serviceId is preferred. Example: c has service "A", the requested id
            // is "B", and the not-connected list holds a mapping for c's map with "B"; that
            // mapping is connected instead of c.
            if (c.ProjectServiceID != serviceId)
            {
                var connected = notConnected
                    .Where(a => a.ProjectServiceID == serviceId && c.MapId == a.MapId)
                    .FirstOrDefault();

                if (connected != null)
                {
                    c = connected;
                }
            }

            ConnectService(projectConfiguration, projectPath, serviceId, c);
            notConnected.Remove(c);

            // Siblings are looked up by c's REST URL after ConnectService has rewritten it for the
            // new service id; Item1 of each tuple is the sibling's service id.
            BralemexSchemaGisServicesService.GetSiblingsOfService(
                    ConfigurationProfile.ProjectLanguage, projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument,
                    c.ProjectServiceUrlRest)
                .ForEach(sid =>
                {
                    // For each sibling, a not-connected mapping of the same map already linked to
                    // that sibling id is preferred; otherwise any remaining mapping of the same
                    // map is taken. It is removed from the copy before connecting, so no mapping
                    // is claimed twice.
                    var notConnectedMapsService = notConnected.Where(nc => nc.MapId.Equals(c.MapId))
                        .FirstOrDefault(con => Equals(con.ProjectServiceID, sid.Item1));

                    if (notConnectedMapsService == null)
                    {
                        notConnectedMapsService = notConnected.FirstOrDefault(nc => c.MapId.Equals(nc.MapId));
                    }

                    if (notConnectedMapsService != null)
                    {
                        notConnected.Remove(notConnectedMapsService);
                        ConnectService(projectConfiguration, projectPath, sid.Item1, notConnectedMapsService);
                        connections.Add(notConnectedMapsService);
                    }
                });

            ShowMessages(projectPath,
                addedTexts: connections
                    .Select(s => EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, s))
                    .ToList()
                );

            // autoMapLayers is false here, so any layer-mapping dialog opened for these
            // connections starts without automatic matching.
            SynchroniseTocIfNecessary(projectConfiguration, connections, false);

            // Available entries with any of the just-connected service ids are dropped now; the
            // refresh started below then rebuilds the available set anyway.
            _EsriConnectionsAvailable
                .Where(e => connections.Select(s => s.ProjectServiceID).Contains(e.ProjectServiceID))
                .ToList()
                .ForEach(x => _EsriConnectionsAvailable.Remove(x));

            // reload the wcf and trigger the update of maps and services in the connected module
            LoadWcfConnectedServiceIDs(pvm, applicationProjectConfiguration, projectConfiguration, projectPath, reloadFinishedHandler: reloadDoneAction);
        }

        /// <summary>
        /// Any existing connection for serviceId is removed first, so this path never leaves two
        /// connections for the same service id. The mapping is then rebound to the service, its
        /// REST URL and name are read from the configuration, it is added to the connected set and
        /// its TOC mapping is refreshed.
        /// </summary>
        public void ConnectService(IProjectConfiguration projectConfiguration, string projectPath, string serviceId, EsriConnectorProjectConnectionServiceMapping c)
        {
            EsriConnectionsThreadSafeCopy
                .Where(e => string.Equals(e.ProjectServiceID, serviceId))
                .ToList()
                .ForEach(x => { lock (_EsriConnections) { _EsriConnections.Remove(x); } });

            // The disconnect marks are cleared before ProjectServiceID is overwritten, so it is
            // the previous service id's mark that is removed, not the new one's.
            _disconnectedMapIds.Remove(c.MapId);
            _disconnectedServiceIds.Remove(c.ProjectServiceID);

            c.ProjectServiceID = serviceId;
            c.IsMapableLayers = true;
            c.ProjectServiceUrlRest = BralemexSchemaGisServicesService.GetServiceUrlRestByServiceId(ConfigurationProfile, projectConfiguration, serviceId, false);
            // The REST service name is derived from the resolved URL rather than read from the
            // configuration separately.
            c.ProjectServiceNameRest = ArcGisServerUrlHelper.ExtractArcGisServiceName(c.ProjectServiceUrlRest, true);

            lock (_EsriConnections)
            {
                _EsriConnections.Add(c);
            }

            ConnectToc(projectConfiguration, c);
        }
        /// <summary>
        /// Delegates to the mapping, which rebuilds its own TOC mapping from the profile and the
        /// configuration.
        /// </summary>
        public void ConnectToc(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping c)
        {
            c.UpdateTocMapping(ConfigurationProfile, projectConfiguration);
        }

        /// <summary>
        /// Returns the layer-mapping elements of all project services whose layer identifier is not
        /// among the layers of the connected map for that service. A service without a connection
        /// contributes all of its elements.
        /// </summary>
        private List<IXmlElement> GetCurrentlyNotMappedProjectIdentifierFromOtherServices(IXsdModelBase xsdModel, IXmlDocument projectConfiguration)
        {
            var connectedServiceIds = EsriConnectionsThreadSafeCopy
                .Select(ec => ec.ProjectServiceID)
                .ToList();

            // The feature-service flag is true only when the service information is an
            // ArcGisServiceInformation marked as a feature service.
            return BralemexSchemaGisServicesService.GetServices(ConfigurationProfile.ProjectLanguage, xsdModel, projectConfiguration, true, true)
                .Select(s => s)
                .SelectMany(sid => BralemexSchemaGisServicesService.GetXmlLayerMappingsByServiceID(projectConfiguration, sid.Key, sid.Value is ArcGisServiceInformation && ((ArcGisServiceInformation)sid.Value).IsFeatureService)
                    .Where(e =>
                    {
                        if (connectedServiceIds.Contains(sid.Key))
                        {
                            // When several connections share the service id, the first one in the
                            // snapshot decides which layers count as mapped.
                            var con = EsriConnectionsThreadSafeCopy
                                .FirstOrDefault(ec => string.Equals(ec.ProjectServiceID, sid.Key));

                            if (con == null)
                                return true;

                            // An element counts as mapped when its layer identifier attribute
                            // equals a layer's LayerIdentifier, using an ordinal comparison.
                            return !con.Map.Layers
                                .Any(l => string.Equals(l.LayerIdentifier, e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false)));
                        }

                        return true;
                    })
                ).ToList();
        }

        /// <summary>
        /// Opens the layer-mapping dialog when called without a list for an existing configuration.
        /// It also opens it when any added non-HTTP mapping has unmatched layers on either side:
        /// connector layers missing from the project, or project layers missing from the connector.
        /// HTTP mappings never trigger the dialog on their own.
        /// </summary>
        public void SynchroniseTocIfNecessary(IProjectConfiguration projectConfiguration, List<EsriConnectorProjectConnectionServiceMapping> added, bool autoMapLayers = false)
        {
            if (
                (
                    projectConfiguration != null && added == null
                )
                ||
                (
                    added.Any(c => c.WcfConnection.ConnectorType != ConnectorType.HTTP
                        && (c.TocMapping.GetNotConnectedEsriConnectorLayers().Count > 0 || c.TocMapping.GetNotConnectedProjectConfigurationLayers().Count > 0)
                    )
                )
            )
            {
                // The dialog is reset with a fresh snapshot of all connections plus the project
                // layer identifiers that no connected map covers yet.
                LayerTableMappingViewModel.Reset(projectConfiguration, projectConfiguration.XsdVersionNumber, EsriConnectionsThreadSafeCopy, GetCurrentlyNotMappedProjectIdentifierFromOtherServices(projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument), autoMapLayers);
                // The argument is true whenever the call came with a list of added mappings.
                LayerTableMappingViewModel.ShowDialog(added != null);
            }

            if (added != null)
            {
                // Each added mapping has its service layer ids checked, whether or not the dialog
                // was shown.
                added.ForEach(a => LayerTableMappingViewModel.CheckServiceLayerIds(a));
            }
        }
        /// <summary>
        /// Removes c from the connected set, along with available HTTP entries for the same
        /// service. It records c's map id and service id as disconnected, so the following refresh
        /// does not reconnect a non-HTTP map automatically. It then reports the loss and starts a
        /// refresh with reloadDoneAction.
        /// </summary>
        public void DisconnectService(ProjectViewModel pvm, IProjectConfiguration applicationProjectConfiguration, IProjectConfiguration projectConfiguration, string projectPath, EsriConnectorProjectConnectionServiceMapping c, Action reloadDoneAction)
        {
            _EsriConnections.Remove(c);

            _EsriConnectionsAvailable
                .Where(e => string.Equals(e.ProjectServiceID, c.ProjectServiceID) && e.WcfConnection.ConnectorType == ConnectorType.HTTP)
                .ToList()
                .ForEach(x => _EsriConnectionsAvailable.Remove(x));

            _disconnectedMapIds.Add(c.MapId);
            _disconnectedServiceIds.Add(c.ProjectServiceID);

            ShowMessages(projectPath,
                removedTexts: new List<string>() { EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, c) });

            // reload the wcf and trigger the update of maps and services in the connected module
            LoadWcfConnectedServiceIDs(pvm, applicationProjectConfiguration, projectConfiguration, projectPath, reloadFinishedHandler: reloadDoneAction);
        }
        /// <summary>
        /// Returns one tuple per available WCF connection, carrying the maps it has open. Several
        /// connections end up with an empty list: HTTP connections of another instance than the
        /// local HTTP service, connections without a user name, and those whose user differs from
        /// the Windows user unless the profile allows different user names.
        /// </summary>
        public List<Tuple<IWcfConnection, List<Map>>> GetMaps()
        {
            return WcfConnectionManager.GetAvailableConnections().Select(c =>
            {
                var maps = new List<Map>();

                try
                {
                    if (c.ConnectorType == ConnectorType.HTTP && !c.InstanceGuid.Equals(WcfServerHttpService.InstanceID))
                    {
                        return new Tuple<IWcfConnection, List<Map>>(c, maps);
                    }

                    if (!string.IsNullOrEmpty(c.UserName))
                    {
                        if (ConfigurationProfile.IsConnectorsConnectToDifferentUsernames 
                            || c.UserName.Equals(Environment.UserName))
                        {
                            // The map service client is used only to fetch the currently opened
                            // maps.
                            c.GetNewMapServiceClient().Using((MapServiceClient channel) =>
                            {
                                maps = CollectionHelper.ToList(channel.GetOpenedMap());
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failing connection is reported and still returned with an empty list, so
                    // one unreachable client does not stop the others from being listed.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, "LoadWcfConnectedServiceIDs() Error while trying to connect to available connections: " + e.Message);
                }

                return new Tuple<IWcfConnection, List<Map>>(c, maps);
            }).ToList();
        }

        /// <summary>
        /// Keeps connections that have a map whose name equals name, ignoring case; null maps and
        /// names never match. onlyNonHttp drops HTTP connections first.
        /// </summary>
        public List<Tuple<IWcfConnection, List<Map>>> GetMapsByMapName(string name, bool onlyNonHttp)
        {
            var all = GetMaps()
                .Where(c =>
                {
                    if (onlyNonHttp)
                    {
                        return c.Item1.ConnectorType != ConnectorType.HTTP;
                    }

                    return true;
                })
                .OrderBy(o =>
                {
                    // Ordering by a bool puts false first, so HTTP connections (key false) come
                    // before desktop clients in the result.
                    return o.Item1.ConnectorType != ConnectorType.HTTP;
                })
                .Where(e => e.Item2.Any(map => string.Equals(map?.Name?.ToLower(), name.ToLower())))
                .ToList();

            return all;
        }

        /// <summary>
        /// Reloads all connection state for one project. It runs on a background task and returns
        /// immediately; reloadFinishedHandler, if given, is invoked at the end of the task.
        /// </summary>
        public void LoadWcfConnectedServiceIDs(
            ProjectViewModel projectViewModel
            , IProjectConfiguration applicationProjectConfiguration
            , IProjectConfiguration projectConfiguration
            , string projectPath
            , bool firstTimeLoaded = false
            , bool autoMapLayers = false
            , bool forceHttpReload = false
            , bool hasCommunicationState = false
            , CommunicationState state = CommunicationState.Faulted
            , Action reloadFinishedHandler = null
        )
        {
            // Common-ground configurations are ignored entirely, and the finished handler is not
            // called for them.
            if (projectConfiguration is CommonGroundProjectConfiguration)
                return;

            // Each request stamps its time for the project path. Example: requests at 100 and 105
            // ms for the same path both queue; when the first gets the lock, the stored stamp is
            // 105, not 100, so it returns and only the second does the work.
            double lastTime = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

            _LoadWcfConnectedServiceIDsLastTime.AddOrUpdate(projectPath ?? "", lastTime, (a, b) => lastTime);

            Task.Run(() =>
            {
                try
                {
                    var added = new List<EsriConnectorProjectConnectionServiceMapping>();

                    lock (_LoadWcfConnectedServiceIDsLock)
                    {
                        // A return here or below leaves the task lambda itself, so a skipped run
                        // never calls reloadFinishedHandler. A first-time load is never skipped as
                        // stale.
                        if (!firstTimeLoaded && _LoadWcfConnectedServiceIDsLastTime.TryGetValue(projectPath ?? "", out double previousTime) && lastTime != previousTime)
                            return;

                        // When the caller passes a communication state, a faulted one aborts the
                        // run.
                        if (hasCommunicationState && state == CommunicationState.Faulted)
                            return;

                        if (firstTimeLoaded)
                        {
                            ResetConnections();
                        }

                        // Starts the HTTP service list update, which runs on its own task, before
                        // any opened maps are read.
                        RefreshHttpServices(applicationProjectConfiguration, projectConfiguration?.XsdModel, projectConfiguration?.XmlModel?.XMLDocument, forceHttpReload);

                        // reset all valid connections since the full project xml document could not be read
                        if (projectConfiguration?.XmlModel == null)
                        {
                            ResetConnections();
                            return;
                        }

                        var foundConnections = new List<EsriConnectorProjectConnectionServiceMapping>();
                        var newConnectionsNoServices = new List<EsriConnectorProjectConnectionServiceMapping>();
                        // Both caches live for this one pass, so a service name or HTTP key that
                        // appears in several maps is resolved only once.
                        var serviceCache = new Dictionary<string, ServiceInformationDto>();
                        var httpServiceCache = new Dictionary<string, ServiceInformationDto>();

                        GetMaps().ForEach(connectionWithMaps =>
                        {
                            foreach (var m in connectionWithMaps.Item2)
                            {
                                List<ServiceInformationDto> serviceInformationDtos = null;

                                // HTTP maps that carry an HTTP key are resolved by that key. All
                                // other maps are resolved by map name, and the feature-service
                                // flag is only passed for HTTP connections; otherwise it is null.
                                if (
                                    !string.IsNullOrEmpty(m.HttpKey) 
                                    && connectionWithMaps?.Item1?.ConnectorType == ConnectorType.HTTP
                                )
                                {
                                    serviceInformationDtos = BralemexSchemaGisServicesService
                                        .GetServiceInformationByHttpKeyCached(
                                            ConfigurationProfile
                                            , projectConfiguration?.XsdModel
                                            , projectConfiguration?.XmlModel?.XMLDocument
                                            , applicationProjectConfiguration
                                            , m.HttpKey
                                            , dto => new EsriHttpServiceInfoFactory()
                                                .GetHttpService(dto)?.HttpKey
                                            , httpServiceCache);
                                }
                                else
                                {
                                    serviceInformationDtos = BralemexSchemaGisServicesService
                                        .GetServiceInformationByServiceNameCached(
                                            ConfigurationProfile
                                            , projectConfiguration?.XsdModel
                                            , projectConfiguration?.XmlModel?.XMLDocument
                                            , m.Name
                                            , connectionWithMaps.Item1.ConnectorType == ConnectorType.HTTP ? m.HttpIsFeatureService : (bool?)null
                                            , serviceCache);
                                }

                                // Each service information yields its own mapping, so one map
                                // matching two services appears twice. A map matching none goes to
                                // newConnectionsNoServices with null service id, URL and name.
                                if (!CollectionHelper.IsEmpty(serviceInformationDtos))
                                {
                                    serviceInformationDtos
                                        .ForEach(inf =>
                                        {
                                            foundConnections.Add(
                                                new EsriConnectorProjectConnectionServiceMapping(EventAggregator, ConfigurationProfile, UserManagementService, projectConfiguration, BralemexSchemaGisServicesService, inf.ServiceId, inf.ServiceUrlRest
                                                    , inf.ServiceNameRest, inf.IsLayerMapable, inf?.IsFeatureService == true, m, connectionWithMaps.Item1));
                                        });
                                }
                                else
                                {
                                    newConnectionsNoServices.Add(
                                        new EsriConnectorProjectConnectionServiceMapping(EventAggregator, ConfigurationProfile, UserManagementService, projectConfiguration, BralemexSchemaGisServicesService, null, null
                                            , null, false, false, m, connectionWithMaps.Item1));
                                }
                            }
                        });

                        // An HTTP mapping is dropped when a non-HTTP mapping for the same service
                        // id was also found, unless the user disconnected that service. Example:
                        // ArcGIS Pro and HTTP both show service "S" and "S" is not marked
                        // disconnected; only the Pro mapping stays.
                        foundConnections.Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP).Where(c => !_disconnectedServiceIds.Contains(c.ProjectServiceID)).Where(c => foundConnections.Any(d => d != c && d.ProjectServiceID == c.ProjectServiceID && d.WcfConnection.ConnectorType != ConnectorType.HTTP))
                            .ToList()
                            .ForEach(ca => foundConnections.Remove(ca));
                        // After this call at most one HTTP mapping per service id remains in the
                        // found list.
                        AssertFoundConnectionDistinct(foundConnections);

                        // updated erros
                        var connectionsThatLostErros = new List<EsriConnectorProjectConnectionServiceMapping>();
                        // Copies fresh error messages onto matching connected HTTP mappings and
                        // collects those whose error has cleared; they get a TOC refresh near the
                        // end of the run.
                        UpdateErrors(foundConnections, connectionsThatLostErros);

                        // New candidates are found mappings whose service id and map id pair was
                        // not in the previous available snapshot. Found mappings always carry a
                        // service id, so Equals is not called on null here.
                        var connectionsAdded = foundConnections.Where(c => !_EsriConnectionsAvailable.Any(old => c.ProjectServiceID.Equals(old.ProjectServiceID) && c.MapId.Equals(old.MapId))).ToList();
                        var removedTexts = new List<string>();

                        // Service ids still defined in the project; connections pointing to a
                        // service removed from the configuration are dropped. HTTP connections are
                        // only reported in debug mode.
                        var serviceIds = BralemexSchemaGisServicesService.GetServices(
                            ConfigurationProfile.ProjectLanguage,
                            projectConfiguration.XsdModel,
                            projectConfiguration.XmlModel.XMLDocument,
                            false,
                            false).Keys.ToList();

                        EsriConnectionsThreadSafeCopy.Where(old => !serviceIds.Contains(old.ProjectServiceID))
                            .ToList()
                            .ForEach(connectionRemoved =>
                            {
                                if (connectionRemoved.WcfConnection.ConnectorType != ConnectorType.HTTP || ConfigurationProfile.IsDebugMode)
                                {
                                    removedTexts.Add(EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, connectionRemoved));
                                }

                                lock (_EsriConnections)
                                {
                                    _EsriConnections.Remove(connectionRemoved);
                                }
                            });

                        // The order matters: stale maps are removed first, then ambiguous
                        // candidates are taken out of connectionsAdded, and only the remaining
                        // candidates are connected.
                        RemoveAllWhereMapIdProjectServiceIdSame(projectConfiguration, foundConnections, newConnectionsNoServices, removedTexts);

                        var tooManyTexts = new List<string>();
                        AddWhereMapNameProjectServiceIdNotSame(projectConfiguration, foundConnections, newConnectionsNoServices, connectionsAdded, tooManyTexts);

                        var addedTexts = new List<string>();
                        AddAllWhereMapIdNotSame(projectConfiguration, added, connectionsAdded, addedTexts);

                        // After adding, an HTTP connection is dropped whenever another connection
                        // shares its service id. This leaves the desktop client's connection in
                        // place of the HTTP one.
                        EsriConnectionsThreadSafeCopy
                            .Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP)
                            .Where(e => EsriConnectionsThreadSafeCopy.Any(ec => ec != e && ec.ProjectServiceID == e.ProjectServiceID))
                            .ToList()
                            .ForEach(c =>
                            {
                                lock (_EsriConnections)
                                {
                                    _EsriConnections.Remove(c);
                                }
                            });

                        // update available services
                        var any = foundConnections.Union(newConnectionsNoServices).Any(c => _EsriConnectionsAvailable.Any(ec => ec.MapId.Equals(c.MapId)) == false && EsriConnectionsThreadSafeCopy.Any(ec => ec.MapId.Equals(c.MapId)) == false);
                        // The flag computed on the previous line compares against the old
                        // available snapshot before it is replaced. It is true when some found or
                        // unmatched map is neither available before nor connected, and it triggers
                        // the notice that manual connection is needed.
                        _EsriConnectionsAvailable = new SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping>(this, foundConnections.Union(newConnectionsNoServices).ToList());
                        // A mapping is not connected when no connection has both the same instance
                        // GUID and the same map id.
                        _EsriConnectionsNotConnected = new SynchronizedCollection<EsriConnectorProjectConnectionServiceMapping>(this, _EsriConnectionsAvailable.Where(c => EsriConnectionsThreadSafeCopy.Any(nc => nc.WcfConnection.InstanceGuid.Equals(c.WcfConnection.InstanceGuid) && nc.MapId.Equals(c.MapId)) == false).ToList());

                        UpdateNotConnectedProjectServices(projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument);
                        // firstTimeLoaded is passed as false, so the no-option notice is not
                        // raised from this call.
                        ShowMessages(projectPath, tooManyTexts, addedTexts, removedTexts, any, false);

                        // Newly connected mappings get their TOC mapping built, and are removed
                        // from the lost-errors list so they are not refreshed twice.
                        added.ToList().ForEach(m =>
                        {
                            ConnectToc(projectConfiguration, m);

                            connectionsThatLostErros.Remove(m);
                        });

                        // Connections whose error cleared during this pass get their TOC mapping
                        // rebuilt.
                        EsriConnectionsThreadSafeCopy
                            .Where(c => connectionsThatLostErros.Contains(c))
                            .ToList()
                            .ForEach(c => {
                                ConnectToc(projectConfiguration, c);
                            });

                        // Only REST map connections refresh their field cache here.
                        EsriConnectionsThreadSafeCopy
                            .Where(c => c.MapType == MapType.ArcGisRestMap)
                            .ToList()
                            .ForEach(m => m.UpdateFieldCache());

                        // Each connection adopts the map object from the freshly found mapping
                        // with the same map id and map type, so layer changes reach connections
                        // that already existed. The view model's connecting flags for ArcMap and
                        // ArcGIS Pro are then reset and their update notifications raised.
                        EsriConnectionsThreadSafeCopy.ToList().ForEach((ec) =>
                        {
                            var m = foundConnections.FirstOrDefault(fc => fc.MapId.Equals(ec.MapId) && fc.MapType == ec.MapType)?.Map;
                            if (m != null)
                            {
                                ec.UpdateMapWithFieldCache(m);
                            }

                            if (projectViewModel != null)
                            {
                                if (ec.WcfConnection.ConnectorType == ConnectorType.ArcMap)
                                {
                                    projectViewModel.ConnectingArcMap = false;
                                    projectViewModel.ConnectedArcMapServicesUpdated();
                                    projectViewModel.ArcMapConnectedUpdated();
                                }
                            }

                            if (projectViewModel != null)
                            {
                                if (ec.WcfConnection.ConnectorType == ConnectorType.ArcgisPro)
                                {
                                    projectViewModel.ConnectingArcGisPro = false;
                                    projectViewModel.ConnectedArcGisProServicesUpdated();
                                    projectViewModel.ArcGisProConnectedUpdated();
                                }
                            }
                        });
                    }

                    // The TOC dialog check runs after the lock is released, and only when this
                    // pass connected something.
                    if (!CollectionHelper.IsEmpty(added))
                    {
                        SynchroniseTocIfNecessary(projectConfiguration, added, autoMapLayers);
                    }
                }
                catch (Exception e)
                {
                    // Errors end the pass with a notification; the finished handler below still
                    // runs afterwards.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, "LoadWcfConnectedServiceIDs(): " + e.Message);
                }

                if (reloadFinishedHandler != null)
                    reloadFinishedHandler();
            });
        }
        #endregion
        #region Sub-Methods
        /// <summary>
        /// For each found HTTP mapping, the connected mappings with the same map id and service id
        /// take over its error message. A connected mapping moving from an error to no error is
        /// added to connectionsThatLostErros.
        /// </summary>
        private void UpdateErrors(List<EsriConnectorProjectConnectionServiceMapping> foundConnections, List<EsriConnectorProjectConnectionServiceMapping> connectionsThatLostErros)
        {
            foundConnections.Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP)
                .ToList()
                .ForEach(fc =>
                {
                    EsriConnectionsThreadSafeCopy.Where(e =>
                            e.MapId.Equals(fc.MapId) && string.Equals(e.ProjectServiceID, fc.ProjectServiceID))
                        .ToList()
                        .ForEach(e =>
                        {
                            if (e.HasError && !fc.HasError)
                            {
                                connectionsThatLostErros.Add(e);
                            }

                            e.ErrorMessage = fc.ErrorMessage;
                        });
                });
        }
        /// <summary>
        /// Removes one HTTP duplicate per call and recurses until no two HTTP mappings share a
        /// service id. Example: HTTP mappings a, b and c all for "S": a is removed, then b, and c,
        /// the last in list order, remains.
        /// </summary>
        private void AssertFoundConnectionDistinct(List<EsriConnectorProjectConnectionServiceMapping> foundConnections)
        {
            var duplicateHttpConnectionMaps = foundConnections
                .Where(c => c.IsHttpConnection)
                .Where(c => foundConnections.Any(a => a != c && string.Equals(c.ProjectServiceID, a.ProjectServiceID) && a.IsHttpConnection))
                .ToList();

            if (duplicateHttpConnectionMaps.Count > 0)
            {
                foundConnections.Remove(duplicateHttpConnectionMaps.FirstOrDefault());
                AssertFoundConnectionDistinct(foundConnections);
            }
        }
        /// <summary>
        /// A candidate is connected only if its map id was not in the previous available set, or if
        /// it is an HTTP mapping for a service the user disconnected. Its map id must also not
        /// already be connected. Non-HTTP maps the user disconnected are skipped. Each connected
        /// mapping goes into _EsriConnections and into added, for the TOC steps later.
        /// </summary>
        private void AddAllWhereMapIdNotSame(IProjectConfiguration projectConfiguration, List<EsriConnectorProjectConnectionServiceMapping> added, List<EsriConnectorProjectConnectionServiceMapping> connectionsAdded, List<string> addedTexts)
        {
            connectionsAdded
                .Where(c => _EsriConnectionsAvailable.Any(old => c.MapId.Equals(old.MapId)) == false || (_disconnectedServiceIds.Contains(c.ProjectServiceID) && c.WcfConnection.ConnectorType == ConnectorType.HTTP))
                .Where(c => EsriConnectionsThreadSafeCopy.Any(old => c.MapId.Equals(old.MapId)) == false)
                .ToList()
                .ForEach(a =>
                {
                    if (_disconnectedMapIds.Contains(a.MapId) && a.WcfConnection.ConnectorType != ConnectorType.HTTP)
                        return;

                    // The notice text is only collected for non-HTTP connections, except in debug
                    // mode, which lists HTTP ones too.
                    if (a.WcfConnection.ConnectorType != ConnectorType.HTTP || ConfigurationProfile.IsDebugMode)
                    {
                        addedTexts.Add(EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, a));
                    }

                    lock (_EsriConnections)
                    {
                        _EsriConnections.Add(a);
                    }

                    added.Add(a);
                });
        }

        /// <summary>
        /// Found mappings that share service id and map name (ignoring case) with another found
        /// mapping are ambiguous. HTTP ones for a service the user disconnected are left out. Each
        /// ambiguous mapping is taken out of connectionsAdded so it is not connected, and appended
        /// to newConnectionsNoServices while still keeping its service id.
        /// </summary>
        private void AddWhereMapNameProjectServiceIdNotSame(IProjectConfiguration projectConfiguration, List<EsriConnectorProjectConnectionServiceMapping> foundConnections, List<EsriConnectorProjectConnectionServiceMapping> newConnectionsNoServices, List<EsriConnectorProjectConnectionServiceMapping> connectionsAdded, List<string> tooManyTexts)
        {
            foundConnections
                .Where(c => foundConnections.Any(old => old != c && c.ProjectServiceID.Equals(old.ProjectServiceID) && c.MapName.ToLower().Equals(old.MapName.ToLower())) && ((_disconnectedServiceIds.Contains(c.ProjectServiceID) && c.WcfConnection.ConnectorType != ConnectorType.HTTP) || !_disconnectedServiceIds.Contains(c.ProjectServiceID)))
                .ToList()
                .ForEach(a =>
                {
                    // The too-many warning is raised only for non-HTTP mappings without an earlier
                    // non-HTTP available entry of the same service and name. It therefore appears
                    // when the ambiguity first shows up, not again on each refresh.
                    if (a.WcfConnection.ConnectorType != ConnectorType.HTTP && !_EsriConnectionsAvailable.Any(old => (a.ProjectServiceID.Equals(old.ProjectServiceID) && old.WcfConnection.ConnectorType != ConnectorType.HTTP) && a.MapName.ToLower().Equals(old.MapName.ToLower())))
                    {
                        tooManyTexts.Add(EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, a));
                    }

                    connectionsAdded.Remove(a);
                    newConnectionsNoServices.Add(a);
                });
        }

        /// <summary>
        /// Removes connections whose map id no longer appears among found or unmatched maps,
        /// meaning the map was closed or its client went away. It collects notice texts for
        /// non-HTTP removals, or for all removals in debug mode.
        /// </summary>
        private void RemoveAllWhereMapIdProjectServiceIdSame(
            IProjectConfiguration projectConfiguration, List<EsriConnectorProjectConnectionServiceMapping> foundConnections, List<EsriConnectorProjectConnectionServiceMapping> newConnectionsNoServices,
            List<string> removedTexts)
        {
            EsriConnectorProjectConnectionServiceMapping lastMapping = null;
            EsriConnectionsThreadSafeCopy
                .Where(old => !foundConnections.Any(newConnection => old.MapId.Equals(newConnection.MapId)))
                .Where(old => !newConnectionsNoServices.Any(newConnection => old.MapId.Equals(newConnection.MapId)))
                .ToList()
                .ForEach(connectionRemoved =>
                    {
                        if (connectionRemoved.WcfConnection.ConnectorType != ConnectorType.HTTP || ConfigurationProfile.IsDebugMode)
                        {
                            removedTexts.Add(EsriConnectorProjectConnectionManagerState.GetConnectedConnectionString(projectConfiguration, connectionRemoved));
                        }

                        lastMapping = connectionRemoved;
                        lock (_EsriConnections)
                        {
                            _EsriConnections.Remove(connectionRemoved);
                        }
                    });

            // update the is conected state to disconnected !!only the last one of including services!!
            lastMapping?.UpdateIsConnected();
        }

        /// <summary>
        /// The property NotConnectedProjectServices returns this new dictionary from now on;
        /// references taken earlier keep the old contents.
        /// </summary>
        private void UpdateNotConnectedProjectServices(IXsdModelBase xsdModel, IXmlDocument projectConfiguration)
        {
            _NotConnectedProjectServices = BralemexSchemaGisServicesService.GetServices(
                    ConfigurationProfile.ProjectLanguage,
                    xsdModel,
                    projectConfiguration,
                    false,
                    false)
                .Where(k => !EsriConnectionsThreadSafeCopy.Any(c => c.ProjectServiceID.Equals(k.Key)))
                .ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Each non-empty list becomes one notification, joined by line breaks and formatted with
        /// the project path. The manual-required and no-option notices only carry the path, and the
        /// no-option notice needs both firstTimeLoaded and an empty available set.
        /// </summary>
        private void ShowMessages(string projectPath, List<string> tooManyTexts = null, List<string> addedTexts = null, List<string> removedTexts = null, bool manuelRequiredText = false, bool firstTimeLoaded = false)
        {
            if (tooManyTexts != null && !CollectionHelper.IsEmpty(tooManyTexts))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED_TO_PROJECT_TOOMANY_OPTIONS"), projectPath, string.Join(Environment.NewLine, tooManyTexts).Trim()));
            }

            if (addedTexts != null && !CollectionHelper.IsEmpty(addedTexts))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED_TO_PROJECT"), projectPath, string.Join(Environment.NewLine, addedTexts).Trim()));
            }

            if (removedTexts != null && !CollectionHelper.IsEmpty(removedTexts))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED_TO_PROJECT_LOST"), projectPath, string.Join(Environment.NewLine, removedTexts).Trim()));
            }

            if (manuelRequiredText)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED_TO_PROJECT_NO_AUTO"), projectPath));
            }

            if (firstTimeLoaded && CollectionHelper.IsEmpty(_EsriConnectionsAvailable))
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_STATUS_CHANGED_CONNECTED_TO_PROJECT_NO_OPTION"), projectPath));
            }
        }
        #endregion
    }
}

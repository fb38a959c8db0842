using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ActionLog;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.UmDb.Tests;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Moq;
using NUnit.Framework;
using Unity;
using EventType = Ixvetia.ArcGisApi.Model.Events.EventType;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// Connector jobs: a layer renamed, removed or added in a map connected to the project changes the project's layer
    /// mapping. The connector is 006's Api over its maps, serving 018's DuplexService and MapService on net.tcp at
    /// 127.0.0.1 (the product's named pipe does not run under Mono); the program's WcfConnectionManager (application
    /// container) is subscribed to it and hands each event to the window's connection event manager (shell container),
    /// as ProjectViewModel does (ProjectViewModel is WPF). The project's connection is 003's IWcfConnection with net.tcp
    /// clients in place of WcfConnection's named-pipe ones, connected as the window's connect does (ConnectService).
    /// </summary>
    [TestFixture]
    public class ConnectorLayerMappingJobsTest : ProjectWindowFixture
    {
        // one port a host: Mono's net.tcp shares no port between hosts
        private const string DuplexUrl = "net.tcp://127.0.0.1:18791/Ixvetia/DuplexService", MapUrl = "net.tcp://127.0.0.1:18792/Ixvetia/MapService";

        /// <summary>The window's project: service m1 and the mappings of two of its layers.</summary>
        private const string ConnectedProject = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"">
  <common><project><name><resource ref-locale=""en"" value=""City"" /></name></project></common>
  <webgis><tools><tool-search /></tools><map-collection ref-mapservice=""m1"">
    <ags-onpremise-service id-mapservice=""m1"" server=""https://gis.example/arcgis/rest/services/{0}/MapServer"" />
  </map-collection></webgis>
  <internal><layerid-list>
    <layerid-mapping layerid-mapping=""l1"" layer-identifier=""roads"" ref-mapservice=""m1"" />
    <layerid-mapping layerid-mapping=""l2"" layer-identifier=""rivers"" ref-mapservice=""m1"" />
  </layerid-list></internal>
</synxml>";

        /// <summary>A connector's Api without a GIS host: its maps are the test's; events go to its DuplexService.</summary>
        private class ConnectorApi : Api
        {
            internal readonly Map Map;
            internal DuplexService Duplex;

            internal ConnectorApi(string mapName) : base(null, ConnectorType.ArcMap, null) =>
                Map = new Map { Id = Guid.NewGuid(), Name = mapName, Uri = "map://" + mapName };

            internal void SetLayers(params string[] names) => Map.Layers = names.Select(Layer).ToList();

            /// <summary>A layer as the host reports it; a changed layer is a new object (the last snapshot keeps the old).</summary>
            internal BaseLayer Layer(string name) => new BaseLayer { Id = Guid.NewGuid(), TotalPath = new List<string> { name }, MapName = Map.Name, ServiceLayerId = -1 };

            public override string SelectedMapUri => Map.Uri;
            public override void Start() { }
            public override void Stop() { }
            public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID) => Duplex.AddEvent(type, eventType, eventID);
            public override void SynchroniseMaps() => _LastSynchronisedMaps = GetSynchronisedMapModel(false);
            public override SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false)
                => new SynchronizedCollection<Map>(new object(), new[] { new Map { Id = Map.Id, Name = Map.Name, Uri = Map.Uri, Layers = Map.Layers.ToList() } });
            public override Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false)
                => Task.FromResult(GetSynchronisedMapModel(onlySynchroniseWhenNew));
            protected override void LayersAreUnique(Map map) { }
            protected override Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique) => Task.CompletedTask;
            protected override void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique) { }
            protected override bool CheckMapNameNeedsSortServiceIds(Map map) => false;
            protected override Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map) => Task.FromResult(false);
        }

        /// <summary>
        /// 018's MapService answers with Task results, which Mono's WCF dispatcher does not unwrap (the client gets
        /// empty maps): it is served behind the same operations in synchronous form.
        /// </summary>
        [ServiceContract(Name = "IMapService")]
        private interface ISynchronousMapService
        {
            [OperationContract] Map[] GetOpenedMap();
            [OperationContract] Map GetOpenedMapById(Guid id, bool isSynchroniseTocFirst);
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class SynchronousMapService : ISynchronousMapService
        {
            private readonly MapService _service;
            internal SynchronousMapService(IApi api) => _service = new MapService(api);
            public Map[] GetOpenedMap() => _service.GetOpenedMap().Result.ToArray();
            public Map GetOpenedMapById(Guid id, bool isSynchroniseTocFirst) => _service.GetOpenedMapById(id, isSynchroniseTocFirst).Result;
        }

        /// <summary>
        /// net.tcp without NetTcpBinding's transaction-flow element: Mono's transaction channels open a TransactionScope
        /// they never close, which leaves an ambient transaction on the thread that the UMDB connection would join.
        /// </summary>
        private readonly Binding _tcp = new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement { MaxReceivedMessageSize = int.MaxValue })
            { SendTimeout = TimeSpan.FromSeconds(10), CloseTimeout = TimeSpan.FromSeconds(2) };
        private ConnectorApi _connector;
        private ServiceHost _duplexHost, _mapHost;
        private DuplexServiceClient _subscription;
        private IProjectConfiguration _project;

        private DuplexServiceClient NewDuplexClient(object callback) =>
            new DuplexServiceClient(new InstanceContext(callback), _tcp, new EndpointAddress(DuplexUrl));

        private MapServiceClient NewMapClient() => new MapServiceClient(_tcp, new EndpointAddress(MapUrl));

        private IXmlElement[] Mappings() => _project.XmlModel.XMLDocument.EvaluateXPath("//layerid-mapping").ToArray();

        [SetUp]
        public void Connect()
        {
            // the connector with its map, its snapshot taken (the first synchronisation raises no events); service and
            // project are named anew each run: the UMDB is shared
            string name = UmdbTestEnvironment.Unique("city");
            _connector = new ConnectorApi(name);
            _connector.SetLayers("roads", "rivers");
            _connector.Duplex = new DuplexService(_connector);
            _duplexHost = new ServiceHost(_connector.Duplex, new Uri(DuplexUrl));
            _duplexHost.AddServiceEndpoint(typeof(Ixvetia.ArcGisApi.WcfService.Services.IDuplexService), _tcp, DuplexUrl);
            _duplexHost.Open();
            _mapHost = new ServiceHost(new SynchronousMapService(_connector), new Uri(MapUrl));
            _mapHost.AddServiceEndpoint(typeof(ISynchronousMapService), _tcp, MapUrl);
            _mapHost.Open();
            _connector.TocOrMapsOrContentChanged();

            var manager = Shell.Resolve<EsriConnectorProjectConnectionManager>();
            _project = OpenProject(name, ConnectedProject.Replace("{0}", name));

            // the program subscribed to the connector, its events handed to the window's event manager
            var wcfConnectionManager = (WcfConnectionManager)Shell.Resolve<IWcfConnectionManager>();
            var handler = typeof(EsriConnectorProjectConnectionEventManager).GetMethod("WcfConnectionManager_WcfEventService", BindingFlags.Instance | BindingFlags.NonPublic);
            wcfConnectionManager.WcfDuplexServiceEvent += (sender, e) =>
                handler.Invoke(manager.EsriConnectorProjectConnectionEventManager, new object[] { null, _project, e });
            _subscription = NewDuplexClient(wcfConnectionManager.WcfConnectionManagerCommands);
            Assert.IsTrue(_subscription.Subscribe());

        }

        /// <summary>The connector's map connected to the project's service m1, as the window's connect does.</summary>
        private EsriConnectorProjectConnectionServiceMapping ConnectMap()
        {
            var manager = Shell.Resolve<EsriConnectorProjectConnectionManager>();
            var connection = new Mock<IWcfConnection>();
            connection.Setup(c => c.InstanceGuid).Returns(_connector.InstanceID);
            connection.Setup(c => c.ConnectorType).Returns(ConnectorType.ArcMap);
            connection.Setup(c => c.GetNewDuplexServiceClient()).Returns(() => NewDuplexClient(new Mock<IDuplexServiceCallback>().Object));
            connection.Setup(c => c.GetNewMapServiceClient(It.IsAny<TimeSpan?>())).Returns(NewMapClient);
            Map map = null;
            connection.Object.GetNewMapServiceClient().Using(c => map = c.GetOpenedMap().Single());
            var mapping = new EsriConnectorProjectConnectionServiceMapping(Shell.Resolve<IEventAggregator>(), Profile,
                Shell.Resolve<UserManagementService>(), _project, Shell.Resolve<BralemexSchemaGisServicesService>(), "m1", null, null, true, false, map, connection.Object);
            manager.ConnectService(_project, _project.AbsolutePath, "m1", mapping);
            Assert.That(() => mapping.TocMapping.GetConnectedProjectConfigurationLayers().Count, Is.GreaterThan(0).After(10000, 100));
            return mapping;
        }

        [TearDown]
        public void Disconnect()
        {
            _subscription?.Abort();
            _duplexHost?.Abort();
            _mapHost?.Abort();
            Shell.Resolve<IUserManagementConnection>().Logout(true);
        }

        /// <summary>
        /// The window logged in to the UMDB (PostgreSQL of .ci/postgres.sh) that holds the project with its map's layers
        /// (roads, rivers); the UMDB's name of the project's service.
        /// </summary>
        private string ProjectInUmdb()
        {
            var umdb = Shell.Resolve<UserManagementService>().ConnectionService;
            Assert.IsTrue(new UserManagementProjectAdapter().Login(UmdbTestEnvironment.Profile("test", UmdbTestEnvironment.Database), umdb));
            string service = Shell.Resolve<BralemexSchemaGisServicesService>().GetXmlServicesListByServiceId(_project.BralemexSchema, _project.XmlModel.XMLDocument, "m1").Single().ServiceNameUmdb;
            var map = umdb.GeoUserManagement.CreateMap(service, "");
            map.InsertLayer("roads", "roads", "");
            map.InsertLayer("rivers", "rivers", "");
            umdb.GeoUserManagement.CreateProject(_project.WOProjectID, "", "").AppendMap(map);
            umdb.Commit();
            return service;
        }

        /// <summary>The UMDB's layers of the service once a project save has committed them.</summary>
        private IEnumerable<string> UmdbLayers(string service)
        {
            Shell.Resolve<IUserManagementConnection>().Commit();
            string[] layers = null;
            UmdbTestEnvironment.With(UmdbTestEnvironment.Database, check => layers = check.FindMaps(service, "*").Single().Layers.Select(l => l.Index).ToArray());
            return layers;
        }

        /// <summary>The rename also reaches the project's layer in the UMDB the window is logged in to.</summary>
        [Test]
        public void LayerRenamedInTheMapRenamesItsMappingAndItsUmdbLayer()
        {
            string service = ProjectInUmdb();
            ConnectMap();

            _connector.Map.Layers[1] = _connector.Layer("streams");
            _connector.TocOrMapsOrContentChanged();

            Assert.That(() => Mappings().Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)),
                Is.EqualTo(new[] { "roads", "streams" }).After(10000, 100));
            Assert.That(() => Shell.Resolve<IUserManagementConnection>().ActionLog.OfType<RenameLayerActionLog>().Count(), Is.EqualTo(1).After(10000, 100));
            Assert.That(UmdbLayers(service), Is.EquivalentTo(new[] { "roads", "streams" }));
        }

        /// <summary>
        /// A layer renamed while the map was not connected: the window's layer mapping (the service that
        /// ProjectViewModel.ConnectedServicesMapLayers calls; the view model is WPF) opens the mapping dialog, where the
        /// map's layer is mapped onto the project's; the mapping keeps its id and takes the new name, in the UMDB too.
        /// </summary>
        [Test]
        public async Task LayerRenamedWhileNotConnectedIsMappedInTheLayerMappingDialog()
        {
            string service = ProjectInUmdb();
            _connector.Map.Layers[1] = _connector.Layer("streams");
            ConnectMap();
            var manager = Shell.Resolve<EsriConnectorProjectConnectionManager>();

            manager.SynchroniseTocIfNecessary(_project, null);
            var dialog = manager.LayerTableMappingViewModel;
            var row = dialog.MapViewSelectedConnection.Single(r => r.EsriLayerIdentifier == "streams");
            row.ProjectConfigurationLayerIdentifier = row.PossibleProjectConfigurationLayers.Single(p => p.LayerIdentifier == "rivers");
            await dialog.OnMap();

            Assert.That(Mappings().Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) + "=" + m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)),
                Is.EquivalentTo(new[] { "l1=roads", "l2=streams" }));
            Assert.That(UmdbLayers(service), Is.EquivalentTo(new[] { "roads", "streams" }));
        }

        /// <summary>
        /// The layer mapping dialog with "delete unmapped entries with their references": a feature layer's entry of the
        /// service that the map does not hold is deleted, the mapped layers keep their mappings.
        /// </summary>
        [Test]
        public async Task UnmappedFeatureLayerIsDeletedWithItsReferencesInTheLayerMappingDialog()
        {
            ConnectMap();
            var entry = _project.XmlModel.XMLDocument.EvaluateXPath("//internal").Single()
                .AddChildElementToEnd(BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST).AddChildElementToEnd(BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING);
            entry.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING, "f1");
            entry.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, "lakes");
            entry.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, "m1");
            var manager = Shell.Resolve<EsriConnectorProjectConnectionManager>();

            manager.SynchroniseTocIfNecessary(_project, null);
            var dialog = manager.LayerTableMappingViewModel;
            dialog.IsDeleteNotMappedEntries = dialog.IsDeleteNotMappedEntriesWithReferences = true;
            await dialog.OnMapAll();

            Assert.That(Mappings().Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) + "=" + m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)),
                Is.EquivalentTo(new[] { "l1=roads", "l2=rivers" }));
            Assert.That(_project.XmlModel.XMLDocument.EvaluateXPath("//" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING), Is.Empty);
        }

        /// <summary>
        /// The take TOC from service screen (reset by the tree as in TreeContextMenuJobsTest) proposes the map's layers; a
        /// group layer the project has no mapping for comes first in the map. The reset's own fetch of the map first sets
        /// the busy cursor (PresentationCore, which Mono lacks), so the test hands the map to the screen as that fetch does.
        /// </summary>
        [Test]
        public void TocTakenFromTheServiceKeepsTheLayersAfterAGroupLayerWithoutMapping()
        {
            _connector.Map.Layers.Insert(0, new GroupLayer { Id = Guid.NewGuid(), TotalPath = new List<string> { "basemap" }, MapName = _connector.Map.Name, ServiceLayerId = -1 });
            var mapping = ConnectMap();
            var takeToc = Shell.Resolve<TakeTocFromServiceViewModel>();
            var reset = typeof(TakeTocFromServiceViewModel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "Reset" && m.GetParameters()[3].ParameterType == typeof(EsriConnectorProjectConnectionServiceMapping));

            reset.Invoke(takeToc, new object[] { _project, _project.XmlModel.XMLDocument.EvaluateXPath("//map-collection").Single(), false, mapping, true, null });

            takeToc.SetTocFromMap(_connector.Map, EsriConnectorProjectEventServiceToc.LayerTableMappingType.ALL);
            Assert.That(takeToc.TocElements.Select(e => e.LayerId), Is.EqualTo(new[] { "l1", "l2" }));
        }

        [Test]
        public void LayerRemovedFromTheMapRemovesItsMapping()
        {
            ConnectMap();
            _connector.Map.Layers.RemoveAt(1);
            _connector.TocOrMapsOrContentChanged();

            Assert.That(() => Mappings().Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)),
                Is.EqualTo(new[] { "roads" }).After(10000, 100));
        }

        /// <summary>The new layer's mapping joins the project's layer id list.</summary>
        [Test]
        public void LayerAddedToTheMapGetsAMapping()
        {
            ConnectMap();
            _connector.Map.Layers.Add(_connector.Layer("bridges"));
            _connector.TocOrMapsOrContentChanged();

            Assert.That(() => Mappings().Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER) + "@" + m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE)),
                Is.EquivalentTo(new[] { "roads@m1", "rivers@m1", "bridges@m1" }).After(10000, 100));
            Assert.That(_project.XmlModel.XMLDocument.EvaluateXPath("//layerid-list"), Has.Count.EqualTo(1));
        }
    }
}

/*
 * Tests of the connector Api base class, run through HostApi, whose host is an in-memory list of
 * maps and which records what it would send instead of sending it. Each test gets its own
 * temporary directory as Configuration.WOAuthorAppDirectory and a loose mock message handler. Most
 * tests start from NewApiWithSelectedMap, which has already synchronised once. They then drive
 * AddConnectorEventAction, TocOrMapsOrContentChanged, AddEvent with SaveEvents, or
 * PingWebOfficeAuthorToMapConnected, and check Events, Sent and the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Moq;
using NUnit.Framework;

namespace Ixvetia.ArcGisApi.Model.Tests
{
    /// <summary>
    /// A connector Api whose host is a list of maps; it records what it sends.
    /// </summary>
    internal class HostApi : Api
    {
        /// <summary>
        /// SynchroniseMaps hands this very collection to _LastSynchronisedMaps, while
        /// GetSynchronisedMapModel returns a copy of it, so replacing an entry shows up in the next
        /// copy only.
        /// </summary>
        public SynchronizedCollection<Map> HostMaps = new SynchronizedCollection<Map>();
        public string SelectedUri;
        /// <summary>
        /// One (event type, event id) pair per SendEventToAll call; the connector type argument is
        /// not kept.
        /// </summary>
        public readonly List<Tuple<EventType, Guid>> Sent = new List<Tuple<EventType, Guid>>();
        /// <summary>
        /// NewApiWithSelectedMap leaves this at 1, so the Synchronize TOC test expects 2 after one
        /// more synchronisation.
        /// </summary>
        public int SynchroniseMapsCalls;

        public HostApi(ConnectorType type, IMessageHandler messageHandler) : base(null, type, messageHandler) { }

        /// <summary>
        /// The selected map is looked up by this URI; a URI that matches no map in HostMaps leaves
        /// the Api with no selected map.
        /// </summary>
        public override string SelectedMapUri => SelectedUri;
        public override void Start() { }
        public override void Stop() { }
        public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID) => Sent.Add(Tuple.Create(eventType, eventID));
        public override void SynchroniseMaps() { SynchroniseMapsCalls++; _LastSynchronisedMaps = HostMaps; }
        /// <summary>
        /// Both flags are ignored: every call returns a new collection holding the current HostMaps
        /// entries.
        /// </summary>
        public override SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false)
            => new SynchronizedCollection<Map>(new object(), HostMaps.ToList());
        public override Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false)
            => Task.FromResult(GetSynchronisedMapModel(onlySynchroniseWhenNew, enforceSynchronisationWhenNull));
        /// <summary>
        /// Layer uniqueness and service-id sorting are reduced to no-ops that never ask for
        /// sorting, so the tests exercise only event and map logic.
        /// </summary>
        protected override void LayersAreUnique(Map map) { }
        protected override Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique) => Task.CompletedTask;
        protected override void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique) { }
        protected override bool CheckMapNameNeedsSortServiceIds(Map map) => false;
        protected override Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map) => Task.FromResult(false);
    }

    [TestFixture]
    public class ApiTests
    {
        private string _Directory;
        private Mock<IMessageHandler> _MessageHandler;

        [SetUp]
        public void SetUp()
        {
            // A new Guid per test gives each test its own directory; TearDown deletes it with
            // everything in it.
            _Directory = Path.Combine(Path.GetTempPath(), "ixvetia-api-" + Guid.NewGuid());
            Directory.CreateDirectory(_Directory);
            // Configuration is static, so it is set before any HostApi is built in the test.
            Configuration.WOAuthorAppDirectory = _Directory;
            // A loose mock: unset calls such as ShowMessage do nothing but are recorded, which the
            // TOC test verifies.
            _MessageHandler = new Mock<IMessageHandler>();
        }

        [TearDown]
        public void TearDown() => Directory.Delete(_Directory, true);

        /// <summary>
        /// Every call makes new layer ids, each TotalPath holding just the given name, so two maps
        /// built from the same names share no layer id.
        /// </summary>
        private static Map NewMap(string uri, params string[] layerNames) => new Map
        {
            Id = Guid.NewGuid(),
            Uri = uri,
            Layers = layerNames.Select(n => new BaseLayer { Id = Guid.NewGuid(), TotalPath = new List<string> { n }, ServiceLayerId = -1 }).ToList(),
        };

        private HostApi NewApiWithSelectedMap(out Map map)
        {
            var api = new HostApi(ConnectorType.ArcMap, _MessageHandler.Object);
            map = NewMap("map://1", "roads");
            api.HostMaps.Add(map);
            api.SelectedUri = map.Uri;
            api.SynchroniseMaps();
            return api;
        }

        /// <summary>
        /// Every connector button raises the ConnectorAction event of its kind for the selected
        /// map and sends it to all clients (the ArcMap command names are the same enum values).
        /// </summary>
        [TestCase(EventType.GET_BOOKMARKS, typeof(ConnectorActionBookmarksEvent))]
        [TestCase(EventType.GET_REPORTMODEL, typeof(ConnectorActionRepModelEvent))]
        [TestCase(EventType.GET_SELECTIONCOLOR, typeof(ConnectorActionSelectionColorEvent))]
        [TestCase(EventType.GET_GENERALTOC, typeof(ConnectorActionTocEvent))]
        [TestCase(EventType.GET_USERMANAGEMENT, typeof(ConnectorActionUserManagementEvent))]
        public void ConnectorButtonRaisesItsActionEventForTheSelectedMap(EventType button, Type expected)
        {
            var api = NewApiWithSelectedMap(out var map);

            api.AddConnectorEventAction(button);

            // Single also checks that the button stored exactly one event.
            var raised = (ConnectorActionEvent)api.Events.Values.Single();
            Assert.IsInstanceOf(expected, raised);
            Assert.AreEqual(map.Id, raised.SelectedMapId);
            // Exactly one send, carrying the stored event's own type and id.
            Assert.AreEqual(Tuple.Create(raised.Type, raised.ID), api.Sent.Single());
        }

        [Test]
        public void SynchronizeTocButtonResynchronisesInsteadOfRaisingAnEvent()
        {
            var api = NewApiWithSelectedMap(out _);

            api.AddConnectorEventAction(EventType.GET_TOC);

            // One call from NewApiWithSelectedMap plus one from the GET_TOC button.
            Assert.AreEqual(2, api.SynchroniseMapsCalls);
            Assert.IsFalse(api.Events.Values.OfType<ConnectorActionEvent>().Any());
        }

        [Test]
        public void ConnectorActionWithoutSelectedMapDoesNothing()
        {
            var api = NewApiWithSelectedMap(out _);
            // No map has this URI, so there is no selected map.
            api.SelectedUri = "map://other";

            api.AddConnectorEventAction(EventType.GET_BOOKMARKS);

            Assert.IsEmpty(api.Events);
            Assert.IsEmpty(api.Sent);
        }

        [Test]
        public void NonActionEventTypeIsRejected()
        {
            var api = NewApiWithSelectedMap(out _);

            // LayerAdded is not a connector action type, so the Api throws instead of storing
            // anything.
            Assert.Throws<ApiException>(() => api.AddConnectorEventAction(EventType.LayerAdded));
        }

        /// <summary>
        /// The first synchronisation only takes the snapshot; a layer that appears afterwards is
        /// reported as added (plus a field change of its map) and sent to all clients.
        /// </summary>
        [Test]
        public void TocChangeAfterTheFirstSnapshotIsSentAsLayerEvents()
        {
            var api = new HostApi(ConnectorType.ArcMap, _MessageHandler.Object);
            var map = NewMap("map://1", "roads");
            api.HostMaps.Add(map);
            // First call with no earlier snapshot: nothing is sent.
            api.TocOrMapsOrContentChanged();
            Assert.IsEmpty(api.Sent);

            var changed = NewMap("map://1", "roads", "rivers");
            // The same map Id makes it the same map; its layer ids are new, yet only "rivers" is
            // expected as added.
            changed.Id = map.Id;
            api.HostMaps[0] = changed;
            api.TocOrMapsOrContentChanged();

            var added = api.Events.Values.OfType<LayerAddedEvent>().Single();
            Assert.AreEqual(changed.Layers[1].Id, added.LayerID);
            // AreEquivalent ignores order: exactly one LayerAdded and one LayerContentChanged are
            // sent.
            CollectionAssert.AreEquivalent(new[] { EventType.LayerAdded, EventType.LayerContentChanged }, api.Sent.Select(s => s.Item1));
            _MessageHandler.Verify(m => m.ShowMessage(It.IsAny<string>(), It.IsAny<MessageType>(), It.IsAny<bool>()), Times.Never);
        }

        [Test]
        public void RenamedLayerIsNotAlsoMovedWhenALayerOfItsOldNameIsAddedElsewhere()
        {
            var api = new HostApi(ConnectorType.ArcMap, _MessageHandler.Object);
            var map = NewMap("map://1", "roads", "group");
            api.HostMaps.Add(map);
            api.TocOrMapsOrContentChanged();

            // "roads" becomes "streets" at the same place, while a new layer with the old name
            // "roads" appears under "group".
            var changed = NewMap("map://1", "streets", "group");
            changed.Id = map.Id;
            var addedLayer = new BaseLayer { Id = Guid.NewGuid(), TotalPath = new List<string> { "group", "roads" }, ServiceLayerId = -1 };
            changed.Layers.Add(addedLayer);
            api.HostMaps[0] = changed;
            api.TocOrMapsOrContentChanged();

            // The old "roads" layer is reported only as renamed, and the nested "roads" only as
            // added.
            Assert.AreEqual(1, api.Events.Values.OfType<LayerRenamedEvent>().Count());
            Assert.IsEmpty(api.Events.Values.OfType<LayerMovedEvent>());
            Assert.AreEqual(addedLayer.Id, api.Events.Values.OfType<LayerAddedEvent>().Single().LayerID);
        }

        /// <summary>
        /// Stored events come back in the next Api of the same connector type; HTTP response and
        /// layer content events are kept in memory only.
        /// </summary>
        [Test]
        public void SavedEventsAreLoadedByTheNextApiExceptTheUnsavedKinds()
        {
            var api = NewApiWithSelectedMap(out var map);
            api.AddConnectorEventAction(EventType.GET_BOOKMARKS);
            // The bookmarks action is the only event at this point.
            var kept = api.Events.Keys.Single();
            // Added directly; per the summary this kind stays in memory only.
            var http = new HttpResponseMessageEvent(api.InstanceID, map.Id, MapErrorType.NotFound, "m", "d", HttpResponseMessageEventType.ERROR);
            api.AddEvent(http.ID, http);
            api.SaveEvents();

            // A new Api of the same connector type, built while the same directory is configured.
            var next = new HostApi(ConnectorType.ArcMap, _MessageHandler.Object);

            // Only the bookmarks event comes back, still of its concrete type.
            CollectionAssert.AreEquivalent(new[] { kept }, next.Events.Keys);
            Assert.IsInstanceOf<ConnectorActionBookmarksEvent>(next.Events[kept]);
        }

        [Test]
        public void HttpConnectorKeepsOnlyHttpResponseEvents()
        {
            // An HTTP connector instead of ArcMap.
            var api = new HostApi(ConnectorType.HTTP, _MessageHandler.Object);
            var mapId = Guid.NewGuid();
            var action = new ConnectorActionTocEvent(api.InstanceID, mapId);
            var http = new HttpResponseMessageEvent(api.InstanceID, mapId, null, "m", "d", HttpResponseMessageEventType.INFO);

            api.AddEvent(action.ID, action);
            api.AddEvent(http.ID, http);

            // The connector action was dropped by AddEvent; only the HTTP response event is
            // stored.
            CollectionAssert.AreEquivalent(new[] { http.ID }, api.Events.Keys);
        }

        /// <summary>
        /// A map counts as connected while its last ping is younger than the configured timeout.
        /// </summary>
        [Test]
        public void SelectedMapIsConnectedOnlyWithinThePingTimeout()
        {
            var api = NewApiWithSelectedMap(out var map);
            // Without any ping the map is not connected.
            Assert.IsFalse(api.IsSelectedMapConnected);

            api.PingWebOfficeAuthorToMapConnected(map.Id);
            // The timeout is set after the ping, and the property reads it at each access, as the
            // -1 case shows.
            Configuration.TimeOutWCFClientConnectedMapMs = 60000;
            Assert.IsTrue(api.IsSelectedMapConnected);

            // With -1 any elapsed time since the ping is beyond the timeout.
            Configuration.TimeOutWCFClientConnectedMapMs = -1;
            Assert.IsFalse(api.IsSelectedMapConnected);
        }
    }

    [TestFixture]
    public class MapErrorTypeHelperTests
    {
        /// <summary>
        /// HTTP codes map onto their member; a code the enum does not hold becomes UnknownError.
        /// </summary>
        [Test]
        public void StatusCodeMapsToItsMemberAndUndefinedCodeToUnknownError()
        {
            Assert.AreEqual(MapErrorType.Unauthorized, MapErrorTypeHelper.GetMapErrorTypeFromInteger(401));
            // 525 is not a member of MapErrorType, so it becomes UnknownError.
            Assert.AreEqual(MapErrorType.UnknownError, MapErrorTypeHelper.GetMapErrorTypeFromInteger(525));
        }
    }
}

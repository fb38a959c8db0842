/*
 * Drives DuplexService in-process against a mocked IApi whose Events dictionary the tests fill
 * directly. Each client session is a mocked IDuplexContextChannel that also implements
 * IDuplexCallbackService. AsSession installs it as OperationContext.Current for one call, so
 * Subscribe and UnSubscribe act on that session. AddEvent and the WebOffice requests then reach
 * the subscribers' callback mocks; deliveries are checked only after a wait. TearDown unsubscribes
 * every session the test created.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfService.Tests
{
    /// <summary>
    /// DuplexService called in-process: the event queries over IApi.Events and the subscriber list that AddEvent and the
    /// WebOffice requests call back. The session's callback channel is a mock set as the current OperationContext channel.
    /// </summary>
    [TestFixture]
    public class DuplexServiceTest
    {
        private ConcurrentDictionary<Guid, Event> _events;
        private Mock<IApi> _api;
        private DuplexService _service;
        /// <summary>
        /// Every channel made by NewCallback, kept so TearDown can unsubscribe it.
        /// </summary>
        private readonly List<Mock<IDuplexContextChannel>> _callbacks = new List<Mock<IDuplexContextChannel>>();

        [SetUp]
        public void SetUp()
        {
            _events = new ConcurrentDictionary<Guid, Event>();
            _api = new Mock<IApi>();
            // The service reads its events from this dictionary, so each test puts events into it
            // directly.
            _api.Setup(a => a.Events).Returns(_events);
            // One id per test; callback setups match on this InstanceID.
            _api.Setup(a => a.InstanceID).Returns(Guid.NewGuid());
            _service = new DuplexService(_api.Object);
        }

        [TearDown]
        public void TearDown()
        {
            // the subscriber list is static: leave it empty for the next test
            _callbacks.ForEach(c => AsSession(c, () => _service.UnSubscribe()));
            _callbacks.Clear();
        }

        private Mock<IDuplexContextChannel> NewCallback()
        {
            var channel = new Mock<IDuplexContextChannel>();
            // Adds the callback interface to the same mock object, so the session channel also
            // serves as the callback contract.
            channel.As<IDuplexCallbackService>();
            // Opened marks a live subscriber. One test switches it to Faulted to make the service
            // drop the session.
            channel.Setup(c => c.State).Returns(CommunicationState.Opened);
            _callbacks.Add(channel);
            return channel;
        }

        private static T AsSession<T>(Mock<IDuplexContextChannel> channel, Func<T> call)
        {
            // Saves the previous OperationContext and restores it in finally, so the session does
            // not stay current after the call, even when the call throws.
            var previous = OperationContext.Current;
            OperationContext.Current = new OperationContext(channel.Object);
            try
            {
                return call();
            }
            finally
            {
                OperationContext.Current = previous;
            }
        }

        /// <summary>
        /// Returns the callback view of the same mock, used for setups and verifications.
        /// </summary>
        private static Mock<IDuplexCallbackService> Callback(Mock<IDuplexContextChannel> channel) => channel.As<IDuplexCallbackService>();

        [Test]
        public void EventQueriesSelectTheApiEventsByTypeIdAndMap()
        {
            var mapId = Guid.NewGuid();
            var added = new LayerAddedEvent(Guid.NewGuid()) { MapId = mapId };
            var otherMap = new LayerRemovedEvent(Guid.NewGuid()) { MapId = Guid.NewGuid() };
            var mapEvent = new MapStateChangedEvent(Guid.NewGuid());
            foreach (Event e in new Event[] { added, otherMap, mapEvent })
            {
                _events[e.ID] = e;
            }

            // The layer queries return the added and removed events but not the map-state event,
            // and GetLayerEventByMapID also filters by MapId.
            Assert.That(_service.GetLayerEvents(), Is.EquivalentTo(new Event[] { added, otherMap }));
            Assert.That(_service.GetLayerEventByMapID(mapId), Is.EquivalentTo(new[] { added }));
            Assert.That(_service.GetMapStateChangedEvents(), Is.EquivalentTo(new[] { mapEvent }));
            Assert.AreSame(mapEvent, _service.GetEventByEventID(mapEvent.ID));
            // An id that belongs to a non-layer event yields null from the layer lookup.
            Assert.IsNull(_service.GetLayerEventByEventID(mapEvent.ID), "not a layer event");
            Assert.IsNull(_service.GetEventByEventID(Guid.NewGuid()), "unknown id");
        }

        [Test]
        public void SubscribedSessionGetsEachEventOnceUntilItUnsubscribes()
        {
            var channel = NewCallback();
            var eventId = Guid.NewGuid();
            var received = new CountdownEvent(1);
            // Signals only for exactly these arguments, so the wait below also checks the instance
            // id, connector type, event type and event id.
            Callback(channel).Setup(c => c.NewEventEventWithId(_api.Object.InstanceID, ConnectorType.ArcMap, EventType.LayerAdded, eventId)).Callback(() => received.Signal());

            Assert.IsTrue(AsSession(channel, () => _service.Subscribe()));
            // The second Subscribe returns true, and the single delivery counted below shows the
            // session is held only once.
            Assert.IsTrue(AsSession(channel, () => _service.Subscribe()), "a second subscribe of the same session is accepted");
            _service.AddEvent(ConnectorType.ArcMap, EventType.LayerAdded, eventId);

            // Waits up to 5 s for the delivery, then 200 ms more, so a duplicate delivery would
            // have arrived before the count is checked.
            Assert.IsTrue(received.Wait(TimeSpan.FromSeconds(5)));
            Thread.Sleep(200);
            Callback(channel).Verify(c => c.NewEventEventWithId(It.IsAny<Guid>(), It.IsAny<ConnectorType>(), It.IsAny<EventType>(), It.IsAny<Guid>()), Times.Once());

            Assert.IsTrue(AsSession(channel, () => _service.UnSubscribe()));
            _service.AddEvent(ConnectorType.ArcMap, EventType.LayerAdded, Guid.NewGuid());
            Thread.Sleep(200);
            // Still once in total: the event added after UnSubscribe is not delivered.
            Callback(channel).Verify(c => c.NewEventEventWithId(It.IsAny<Guid>(), It.IsAny<ConnectorType>(), It.IsAny<EventType>(), It.IsAny<Guid>()), Times.Once());
        }

        [Test]
        public void SubscriberWhoseChannelIsNoLongerOpenIsDropped()
        {
            var channel = NewCallback();
            AsSession(channel, () => _service.Subscribe());
            // The state turns Faulted after subscribing.
            channel.Setup(c => c.State).Returns(CommunicationState.Faulted);

            // The WebOffice request finds the channel no longer open and drops it. Even after the
            // state is set back to Opened, neither request nor event reaches that channel.
            Assert.IsEmpty(_service.GetWebOfficeAuthorProjects());

            channel.Setup(c => c.State).Returns(CommunicationState.Opened);
            _service.AddEvent(ConnectorType.ArcMap, EventType.LayerAdded, Guid.NewGuid());
            Thread.Sleep(200);
            Callback(channel).Verify(c => c.GetWebOfficeProject(It.IsAny<Guid>()), Times.Never());
            Callback(channel).Verify(c => c.NewEventEventWithId(It.IsAny<Guid>(), It.IsAny<ConnectorType>(), It.IsAny<EventType>(), It.IsAny<Guid>()), Times.Never());
        }

        [Test]
        public void PrintTemplatesAreCollectedFromEverySubscriberAndAFailedCallIsTriedOnceMore()
        {
            var failingOnce = NewCallback();
            var answering = NewCallback();
            var fromFailingOnce = new PrintTemplateList();
            var fromAnswering = new PrintTemplateList();
            // The first call throws TimeoutException and the second returns the list. The result
            // still contains fromFailingOnce, so the failed call is retried once.
            Callback(failingOnce).SetupSequence(c => c.GetWebOfficePrintTemplates(_api.Object.InstanceID)).Throws(new TimeoutException()).Returns(fromFailingOnce);
            Callback(answering).Setup(c => c.GetWebOfficePrintTemplates(_api.Object.InstanceID)).Returns(fromAnswering);
            AsSession(failingOnce, () => _service.Subscribe());
            AsSession(answering, () => _service.Subscribe());

            Assert.That(_service.GetWebOfficeAuthorPrintTemplates(), Is.EquivalentTo(new[] { fromFailingOnce, fromAnswering }));
        }
    }
}

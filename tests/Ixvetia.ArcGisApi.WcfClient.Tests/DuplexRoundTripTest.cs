/*
 * Hosts a DuplexService over a mocked IApi whose Events is a dictionary the test owns, then
 * connects client proxies to it. SetUp opens a new host on the fixed address for every test, and
 * TearDown aborts it. In the desktop test the client subscribes, the test calls AddEvent on the
 * service object, and the callback comes back through WcfConnectionManager as a WcfEvent. In the
 * add-in test an event is put straight into the dictionary and read back through
 * GetLayerEventByMapID.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared.Enums;
using AddIn = Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference;

namespace Ixvetia.ArcGisApi.WcfClient.Tests
{
    /// <summary>
    /// The clients against a connector's DuplexService (018): the desktop program's subscribed session (003) and the
    /// add-in's proxy (002). The product binding (named pipe) does not run under Mono, so the service is hosted on
    /// net.tcp at 127.0.0.1; channels are aborted, as closing a net.tcp duplex channel hangs under Mono.
    /// </summary>
    [TestFixture]
    public class DuplexRoundTripTest
    {
        private const string Url = "net.tcp://127.0.0.1:18784/Ixvetia/DuplexService";
        /// <summary>
        /// No security; the binding is shared by host and clients so both ends match, and
        /// SendTimeout caps each call at 10 s.
        /// </summary>
        private readonly NetTcpBinding _binding = new NetTcpBinding(SecurityMode.None) { SendTimeout = TimeSpan.FromSeconds(10) };
        /// <summary>
        /// The same instance the mock returns as Events: the service reads it, the add-in test
        /// writes it.
        /// </summary>
        private ConcurrentDictionary<Guid, Event> _events;
        private DuplexService _service;
        private ServiceHost _host;

        /// <summary>
        /// Does nothing; the add-in proxy is a duplex client, so it needs a callback object even
        /// though the test only makes a request.
        /// </summary>
        private class AddInCallback : AddIn.IDuplexServiceCallback
        {
            public PrintTemplateList GetWebOfficePrintTemplates(Guid instanceId) => null;
            public WebOfficeProject GetWebOfficeProject(Guid instanceId) => null;
            public void NewEventEventWithId(Guid connectorInstanceId, ConnectorType addin, AddIn.EventType type, Guid id) { }
        }

        [SetUp]
        public void SetUp()
        {
            _events = new ConcurrentDictionary<Guid, Event>();
            var api = new Mock<IApi>();
            api.Setup(a => a.Events).Returns(_events);
            // Guid.NewGuid is evaluated once here, so every read of InstanceID returns the same
            // value.
            api.Setup(a => a.InstanceID).Returns(Guid.NewGuid());
            _service = new DuplexService(api.Object);
            // Hosts the ready-made service object, so the test calls AddEvent on the same instance
            // the clients talk to.
            _host = new ServiceHost(_service, new Uri(Url));
            _host.AddServiceEndpoint(typeof(IDuplexService), _binding, Url);
            _host.Open();
        }

        [TearDown]
        public void TearDown() => _host.Abort();

        [Test]
        public void ConnectorEventReachesTheSubscribedDesktopProgram()
        {
            var manager = new WcfConnectionManager();
            // Lets the test thread wait for the callback, which is raised on another thread.
            var raised = new BlockingCollection<WcfEvent>();
            manager.WcfDuplexServiceEvent += (sender, e) => raised.Add(e);
            // WcfConnectionManagerCommands is the callback object; what it receives reaches
            // WcfDuplexServiceEvent above.
            var desktop = new DuplexServiceReference.DuplexServiceClient(new InstanceContext(manager.WcfConnectionManagerCommands), _binding, new EndpointAddress(Url));
            var eventId = Guid.NewGuid();
            try
            {
                // Subscribing before AddEvent is what registers this client for the callback.
                Assert.IsTrue(desktop.Subscribe());

                _service.AddEvent(ConnectorType.ArcgisPro, EventType.LayerAdded, eventId);

                // Waits up to 10 s for the callback before failing.
                Assert.IsTrue(raised.TryTake(out WcfEvent received, TimeSpan.FromSeconds(10)));
                Assert.AreEqual(eventId, received.EventId);
                Assert.AreEqual(ConnectorType.ArcgisPro, received.ConnectorType);
                // The callback carries the service's instance Guid as the connector instance id.
                Assert.AreEqual(_service.GetInstanceGuid(), received.ConnectorInstanceId);
            }
            finally
            {
                desktop.Abort();
            }
        }

        [Test]
        public void AddInProxyReadsTheConnectorsLayerEvents()
        {
            var added = new LayerAddedEvent(Guid.NewGuid()) { MapId = Guid.NewGuid() };
            _events[added.ID] = added;
            var addIn = new AddIn.DuplexServiceClient(new InstanceContext(new AddInCallback()), _binding, new EndpointAddress(Url));
            try
            {
                var events = addIn.GetLayerEventByMapID(added.MapId);

                Assert.AreEqual(1, events.Length);
                // The proxy hands back the add-in's own generated LayerAddedEvent type, not the
                // model class that was stored.
                Assert.IsInstanceOf<AddIn.LayerAddedEvent>(events[0]);
                Assert.AreEqual(added.ID, events[0].ID);
            }
            finally
            {
                addIn.Abort();
            }
        }
    }
}

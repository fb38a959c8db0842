/*
 * Drives a WcfConnectionManager from outside in two ways. One test lets a WcfServerDiscovery on
 * the same machine announce a url and polls the manager's debug-information events until that url
 * shows up. The other test feeds repeated duplex events through the manager's commands and counts
 * what the manager raises. Both tests subscribe before acting, and they keep what the handlers
 * receive in lists guarded by lock, because the test thread reads those lists while events may
 * still arrive.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfService;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient.Tests
{
    [TestFixture]
    public class WcfConnectionManagerTest
    {
        /// <summary>
        /// A host's discovery beacon (018 WcfServerDiscovery) sent on this machine reaches the manager, which adds a
        /// connection for the announced url (listed in its debug information on the next periodic update).
        /// </summary>
        [Test]
        public void BeaconOfAHostAddsAConnectionForItsUrl()
        {
            // The discovery settings are static Configuration values, so they are set before the
            // manager and the discovery object are constructed; both then use this endpoint, a 300
            // ms broadcast setting and a 30 s discovery timeout, which is well past the 10 s the
            // test waits.
            Configuration.WcfDiscoveryEndpoint = new IPEndPoint(IPAddress.Parse("239.255.42.98"), 18785);
            Configuration.BroadcastWCFClient = TimeSpan.FromMilliseconds(300);
            Configuration.WcfClientDiscoveryTimeout = TimeSpan.FromSeconds(30);
            const string url = "net.pipe://localhost/Ixvetia/18790";
            var manager = new WcfConnectionManager();
            var debugInformation = new List<string>();
            // The handler is attached before Start so that no debug update sent after the
            // connection is added is missed.
            manager.WcfDebugInformationChanged += s => { lock(debugInformation) debugInformation.Add(s); };
            var discovery = new WcfServerDiscovery();

            manager.Start();
            discovery.Start();
            discovery.AddDevice(Guid.NewGuid(), ConnectorType.ArcMap, url);
            try
            {
                // Each poll joins every message seen so far, every 200 ms for up to 10 s, so the
                // assertion passes as soon as any single update lists the url with Outdated:
                // False.
                Assert.That(() => { lock(debugInformation) return string.Join("|", debugInformation); },
                    Does.Contain("[" + url + ", Outdated: False").After(10000, 200));
            }
            finally
            {
                // The finally block stops both objects even when the poll times out, so neither
                // keeps running into later tests.
                discovery.Stop();
                manager.Stop();
            }
        }

        /// <summary>
        /// A duplex event that arrives more than once (from several sessions) is passed on to the program only once.
        /// </summary>
        [Test]
        public void DuplexEventWithTheSameIdIsRaisedOnce()
        {
            var manager = new WcfConnectionManager();
            var raised = new List<WcfEvent>();
            manager.WcfDuplexServiceEvent += (sender, e) => { lock(raised) raised.Add(e); };
            Guid connector = Guid.NewGuid(), eventId = Guid.NewGuid();

            // The first two calls share connector, type and event id, and the third has a fresh
            // id, so two raised events are expected, not three.
            manager.WcfConnectionManagerCommands.NewEventEventWithId(connector, ConnectorType.ArcMap, EventType.LayerAdded, eventId);
            manager.WcfConnectionManagerCommands.NewEventEventWithId(connector, ConnectorType.ArcMap, EventType.LayerAdded, eventId);
            manager.WcfConnectionManagerCommands.NewEventEventWithId(connector, ConnectorType.ArcMap, EventType.LayerRemoved, Guid.NewGuid());
            // The list is read only once, without polling, so the half-second sleep gives the
            // raised events time to arrive.
            Thread.Sleep(500);

            lock(raised)
            {
                Assert.AreEqual(2, raised.Count);
                Assert.AreEqual(1, raised.FindAll(e => e.EventId == eventId && e.ConnectorInstanceId == connector && e.Type == EventType.LayerAdded).Count);
            }
        }
    }
}

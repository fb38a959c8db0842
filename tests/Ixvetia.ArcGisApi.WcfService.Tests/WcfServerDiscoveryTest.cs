/*
 * Receives the UDP multicast beacons of WcfServerDiscovery on the configured discovery endpoint.
 * The receiver joins the group and binds its port with address reuse, so it can share the port. A
 * 5 s receive timeout makes a missing beacon fail instead of hang. The test starts the discovery,
 * adds one device, reads two periodic messages, stops it and reads until the message text changes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.Discovery;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;

namespace Ixvetia.ArcGisApi.WcfService.Tests
{
    /// <summary>
    /// The discovery beacon of a running host, received on this machine's loopback like the desktop program's
    /// WcfConnectionManager receives it: "Start" messages every BroadcastWCFClient, an "End" message on Stop.
    /// </summary>
    [TestFixture]
    public class WcfServerDiscoveryTest
    {
        private UdpClient _receiver;

        [SetUp]
        public void SetUp()
        {
            // Group and port are set in the static Configuration before the discovery is created.
            // The 200 ms interval keeps the two periodic receives short.
            Configuration.WcfDiscoveryEndpoint = new IPEndPoint(IPAddress.Parse("239.255.42.99"), 18786);
            Configuration.BroadcastWCFClient = TimeSpan.FromMilliseconds(200);
            _receiver = new UdpClient();
            // ReuseAddress has to be set before Bind to take effect.
            _receiver.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _receiver.JoinMulticastGroup(Configuration.WcfDiscoveryEndpoint.Address);
            _receiver.Client.Bind(new IPEndPoint(IPAddress.Any, Configuration.WcfDiscoveryEndpoint.Port));
            _receiver.Client.ReceiveTimeout = 5000;
        }

        [TearDown]
        public void TearDown() => _receiver.Close();

        private DiscoveryMessage Receive()
        {
            var sender = new IPEndPoint(IPAddress.Any, 0);
            var bytes = _receiver.Receive(ref sender);
            // The datagram is decoded as ASCII and parsed as JSON into a DiscoveryMessage.
            return SerialisationHelper.JsonDataContractSerializeStringToObject<DiscoveryMessage>(Encoding.ASCII.GetString(bytes), null);
        }

        [Test]
        public void HostIsAnnouncedPeriodicallyAndItsEndOnStop()
        {
            var discovery = new WcfServerDiscovery();
            var guid = Guid.NewGuid();
            discovery.Start();
            // The URL and guid of this device must appear in the beacons received below.
            discovery.AddDevice(guid, ConnectorType.ArcMap, "net.pipe://localhost/Ixvetia/18787");

            var first = Receive();
            var second = Receive();
            discovery.Stop();
            DiscoveryMessage last;
            // Periodic beacons queued before Stop still carry the first text, so this skips them
            // until a different message arrives. If no end message comes, the receive timeout
            // throws.
            while ((last = Receive()).Message == first.Message)
            {
            }

            Assert.AreEqual("net.pipe://localhost/Ixvetia/18787", first.Url);
            Assert.AreEqual(guid.ToString(), first.Uuid);
            // Two periodic beacons carry the same message text.
            Assert.AreEqual(first.Message, second.Message);
            Assert.AreEqual(first.Url, last.Url);
            Assert.AreNotEqual(first.Message, last.Message, "Stop sends the end message");
        }
    }
}

/*
 * Announces hosted servers on a UDP multicast group. Start opens the socket, and each entry added
 * with AddDevice is rebroadcast as a start message on a repeating timer. Stop sends an end message
 * for every entry before it stops the timer and disposes the socket. All broadcasts go through the
 * client that Start creates.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using Ixvetia.ArcGisApi.Model.Discovery;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;


namespace Ixvetia.ArcGisApi.WcfService {
    public class WcfServerDiscovery {
        /// <summary>
        /// Shared between the timer thread and callers, so every access to it locks on the list.
        /// </summary>
        private readonly List<WcfServerData> _serverList = new List<WcfServerData>();
        private Timer _timer;
        private UdpClient _udpClient;

        public static TimeSpan RefreshTime => Configuration.BroadcastWCFClient;

        public void Start() {
            _udpClient = new UdpClient {Ttl = Configuration.WCFDiscoveryTTL};
            _udpClient.JoinMulticastGroup(Configuration.WcfDiscoveryEndpoint.Address);
        }

        public void Stop() {
            lock(_serverList) {
                _serverList.ForEach(
                    (ser) => BroadCastDevice(ser.Guid.ToString(), ser.Uri, IxvetiaArcGisApiResource.Discovery_Service + ser.ConnectorType, false)
                );
                _serverList.Clear();
            }

            if(_timer != null) {
                _timer.Stop();
                _timer = null;
            }

            _udpClient?.Dispose();
        }

        public void AddDevice(Guid guid, ConnectorType connectorType, string uri) {
            var serverData = new WcfServerData {
                Guid = guid,
                ConnectorType = connectorType,
                Uri = uri
            };
            lock(_serverList) {
                _serverList.Add(serverData);
            }

            ResetTimer();
        }
        
        private void ResetTimer() {
            if(_timer != null) {
                _timer.Stop();
            }

            // Each new entry replaces the timer with a fresh one, which restarts the interval; the
            // old timer is only stopped.
            _timer = new Timer();
            _timer.AutoReset = true;
            _timer.Interval = RefreshTime.TotalMilliseconds;
            _timer.Elapsed += DiscoveryBroadcast;
            _timer.Start();
        }

        private void DiscoveryBroadcast(object sender, ElapsedEventArgs e) {
            // Runs on a thread-pool thread at each interval. The lock keeps AddDevice and Stop
            // from changing the list in the middle of a broadcast.
            lock(_serverList) {
                _serverList.ForEach(
                    (ser) => BroadCastDevice(ser.Guid.ToString(), ser.Uri, IxvetiaArcGisApiResource.Discovery_Service + ser.ConnectorType, true)
                );
            }
        }

        public void BroadCastDevice(string uuid, string url, string serviceName, bool start) {
            var data = SerialisationHelper.JsonDataContractSerializeObjectToString(new DiscoveryMessage {Message = start ? IxvetiaArcGisApiResource.Discovery_Start : IxvetiaArcGisApiResource.Discovery_End, Service = serviceName, Url = url, Uuid = uuid, Version = IxvetiaArcGisApiResource.Discovery_Version});
            // ASCII encoding turns any non-ASCII character in the JSON into '?'. Send failures are
            // ignored, so a lost start announcement simply goes out again on the next tick.
            var info = Encoding.ASCII.GetBytes(data);

            try {
                _udpClient.Send(info, info.Length, Configuration.WcfDiscoveryEndpoint);
            }
            catch(Exception) { }
        }
    }
}

/*
 * Finds WCF hosts by listening for UDP multicast discovery messages, and keeps one connection per
 * advertised URL in a concurrent dictionary. Start arms a timer and opens the multicast socket,
 * then a background thread runs the receive loop, which parses each message and passes its URL to
 * HostIsUp. The timer runs UpdatePeriodically on a worker task, which refreshes current
 * connections, publishes a debug summary and drops outdated ones. Status and stream events raised
 * by connections reach subscribers through this manager's events. Stop only ends the receive loop.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using Ixvetia.ArcGisApi.Model.Discovery;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.WcfClient
{
    public class WcfConnectionManager : IWcfConnectionManager
    {
        #region members

        #region private
            
        private readonly ILog _log = new DefaultLoggerAdapter<WcfConnectionManager>();
        /// <summary>
        /// Keyed by the host URL from discovery messages, so each URL maps to exactly one
        /// connection object.
        /// </summary>
        private readonly ConcurrentDictionary<string, IWcfConnection> _connections = new ConcurrentDictionary<string, IWcfConnection>();
        private readonly System.Timers.Timer _periodicallyUpdateTimer = new System.Timers.Timer();
        /// <summary>
        /// Holds the most recently constructed manager, which GetInstance hands out.
        /// </summary>
        private static WcfConnectionManager _instance;


        #endregion


        #region public

        /// <summary>
        /// The value is broadcasted to all interested receivers to update there list of running wcf host
        /// </summary>
        public static TimeSpan RefreshTime => Configuration.BroadcastWCFClient;
        private UdpClient _udpClient;
        private Thread receiveLookForHosts;

        /// <summary>
        /// Checked by the receive loop on each pass; Start sets it and Stop clears it.
        /// </summary>
        private bool doLookForHosts;

        private WcfStreamHandler _wcfStreamHandler;

        public event WcfStreamHandler WcfDuplexServiceEvent
        {
            add => _wcfStreamHandler += value;
            remove => _wcfStreamHandler -= value;
        }

        public delegate void WcfStreamHandler(object sender, WcfEvent e);

        public delegate void WcfStatusEventHandler(object sender, WcfStatusEventArgs e);

        private WcfStatusEventHandler _wcfStatusEventHandler;

        public event WcfStatusEventHandler WcfClientStatusChanged
        {
            add => _wcfStatusEventHandler += value;
            remove => _wcfStatusEventHandler -= value;
        }

        private Action<string> _wcfDebugInformationChanged;

        public event Action<string> WcfDebugInformationChanged
        {
            add => _wcfDebugInformationChanged += value;
            remove => _wcfDebugInformationChanged -= value;
        }

        private readonly WcfConnectionManagerCommands _wcfConnectionManagerCommands;

        public WcfConnectionManagerCommands WcfConnectionManagerCommands => _wcfConnectionManagerCommands;

        /// <summary>
        /// Guard flag that makes overlapping timer passes return at once instead of running
        /// together.
        /// </summary>
        public bool UpdatePeriodicallyRunning { get; set; }
        public static TimeSpan TimeOutCallback => Configuration.TimeOutWCFClient;

        #endregion


        #endregion


        #region methods

        #region constructor/getinstance
        public WcfConnectionManager()
        {
            _wcfConnectionManagerCommands = new WcfConnectionManagerCommands(this);
            // The program builds its manager through Unity; GetInstance() hands out that one.
            _instance = this;
        }

        public static WcfConnectionManager GetInstance() => _instance ?? (_instance = new WcfConnectionManager());
        #endregion

        #region public
        /// <summary>
        /// Returns a new list of running connections only, so callers may iterate it while the
        /// dictionary changes.
        /// </summary>
        public List<IWcfConnection> GetAvailableConnections() => _connections.Where(p => p.Value.Running).Select(p => p.Value).ToList();

        /// <summary>
        /// Yields null when no running connection has this instance id.
        /// </summary>
        public IWcfConnection GetAvailableConnection(Guid id) => GetAvailableConnections().Where(p => p.InstanceGuid.Equals(id)).Select(p => p).FirstOrDefault();


        public void Start()
        {
            _periodicallyUpdateTimer.AutoReset = true;
            // The timer fires at three refresh periods, e.g. a 5 s RefreshTime gives 15000 ms.
            _periodicallyUpdateTimer.Interval = RefreshTime.TotalMilliseconds * 3;
            // Removing the handler before adding it keeps one subscription when the receive loop
            // calls Start again after a restart.
            _periodicallyUpdateTimer.Elapsed -= StartPeriodic;
            _periodicallyUpdateTimer.Elapsed += StartPeriodic;
            _periodicallyUpdateTimer.Start();

            _udpClient = new UdpClient();
            // Address reuse is set before Bind so other listeners on this machine can share the
            // discovery port.
            _udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _udpClient.Client.ExclusiveAddressUse = false;
            _udpClient.ExclusiveAddressUse = false;
            _udpClient.JoinMulticastGroup(Configuration.WcfDiscoveryEndpoint.Address);
            _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, Configuration.WcfDiscoveryEndpoint.Port));
          
            // A background thread does not keep the process alive on shutdown.
            receiveLookForHosts = new Thread(Delay) { IsBackground = true };
            doLookForHosts = true;

            receiveLookForHosts.Start();
        }

        private void Delay()
        {
            Thread.Sleep(25 * 10);
            LookForHosts();
        }

        private void LookForHosts()
        {
            // Allows three consecutive timeouts before a restart: the counter goes 2, 1, 0 through
            // two continues, and the third timeout closes the socket; any received message resets
            // it to 2.
            var tolerance = 2;

            while (doLookForHosts)
            {
                try
                {
                    var tmp = _udpClient.BeginReceive(null, null);
                    // Waits at most 2.1 refresh periods, e.g. 10500 ms for a 5 s RefreshTime, so
                    // the loop regularly returns to check doLookForHosts and the tolerance.
                    tmp.AsyncWaitHandle.WaitOne((int)(RefreshTime.TotalMilliseconds * 2.1));

                    if (tmp.IsCompleted)
                    {
                        tolerance = 2;
                        try
                        {
                            var remoteEP = (IPEndPoint)null;
                            var receivedBytes = _udpClient.EndReceive(tmp, ref remoteEP);

                            // Bytes are read as ASCII JSON; a bad message or failing HostIsUp is
                            // swallowed by the empty catch and the loop carries on.
                            var discoveryMessage = SerialisationHelper.JsonDataContractSerializeStringToObject<DiscoveryMessage>(Encoding.ASCII.GetString(receivedBytes), null);

                            HostIsUp(discoveryMessage.Url);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        //when not received not message during 2 Refresh intervall the udp client has no joined to the broadcast channel anymore
                        //not sure why but need to start again
                        if (tolerance-- > 0)
                        {
                            continue;
                        }
                        // Start builds a new socket and a new receive thread; the break ends this
                        // thread so only the new one keeps listening.
                        _udpClient.Close();
                        Start();
                        break;
                    }
                }
                catch (Exception e)
                {
                    // Errors outside the message parsing also restart the client; if that restart
                    // throws, it is logged and no loop is left receiving.
                    _log.Error("Receiving discovery messages failed, restarting udp client", e);
                    _udpClient.Close();
                    try
                    {
                        Start();
                    }
                    catch (Exception startException)
                    {
                        _log.Error("Restarting udp client failed", startException);
                    }
                    break;
                }
            }
        }


        public void HostIsUp(string url)
        {
            // The first message for a URL creates its connection; TryAdd ignores a second
            // concurrent add, and the indexer then reads whichever entry was stored.
            if (!_connections.ContainsKey(url))
            {
                //no connection was created yet for this url
                _connections.TryAdd(url, new WcfConnection(this, url, WcfConnectionManagerCommands));
            }
            // Every discovery message, new or repeated, is reported to the connection for that
            // URL.
            _connections[url].GotServiceDiscoveryEvent();
        }
        /// <summary>
        /// Periodically called Tikmer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="elapsedEventArgs"></param>
        private void StartPeriodic(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Runs the update on the thread pool so the timer thread returns at once.
            Task.Run(UpdatePeriodicallyTask);
        }

        private void UpdatePeriodicallyTask() => UpdatePeriodically();

        public void UpdatePeriodically()
        {
            if (UpdatePeriodicallyRunning) return;

            UpdatePeriodicallyRunning = true;
            try
            {
                // Only connections that are not outdated get UpdatePeriodically(true).
                _connections.Where(f => !f.Value.IsOutdatedServiceDiscovery).ToList().ForEach(v => v.Value.UpdatePeriodically(true));
                // Each connection gives an entry such as "[url, Outdated: False, ConnectorType:
                // HTTP]", joined by "\n\r", or "NONE" when the dictionary is empty.
                _wcfDebugInformationChanged?.Invoke("IWcfConnection: " +
                                         (_connections.Count > 0
                                             ? string.Join("\n\r", _connections.Select(f =>
                                                 string.Format("[{0}, Outdated: {1}, ConnectorType: {2}]", f.Key,
                                                     f.Value?.IsOutdatedServiceDiscovery, f.Value?.ConnectorType)))
                                             : "NONE"));

                // ToList takes a snapshot first, because Remove changes the dictionary during the
                // ForEach.
                _connections.Where(f => f.Value.IsOutdatedServiceDiscovery).ToList().ForEach(Remove);

                UpdatePeriodicallyRunning = false;
            }
            catch (Exception e)
            {
                // The flag is cleared before rethrowing so a failed pass does not block every
                // later one.
                UpdatePeriodicallyRunning = false;
                throw e;
            }
        }

        private void Remove(KeyValuePair<string, IWcfConnection> f)
        {
            // The connection gets UpdatePeriodically(false) before it leaves the dictionary.
            f.Value.UpdatePeriodically(false);
            _connections.TryRemove(f.Key, out _);
        }

        public void OnWcfClientStatusChanged(IWcfConnection sender, WcfStatusEventArgs e)
        {
            // Relays status changes that connections report back to subscribers of
            // WcfClientStatusChanged.
            _wcfStatusEventHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Should only be called once
        /// </summary>
        public void Stop()
        {
            // The receive loop sees this only after its current wait ends, up to 2.1 refresh
            // periods; the timer and socket are left as they are.
            doLookForHosts = false;
        }

        public IWcfConnection GetHttpConnection(Guid httpInstanceId, int retries = 5)
        {
            // Matches only running HTTP connections with the given instance id.
            var httpConnection = GetAvailableConnections().Where(q => q.ConnectorType == ConnectorType.HTTP && q.InstanceGuid.Equals(httpInstanceId)).FirstOrDefault();

            if (httpConnection == null && retries > 0)
            {
                // With the default 5 retries the caller is blocked for up to six lookups and 4 s
                // of sleep, then gets null if the host never shows up.
                System.Threading.Thread.Sleep(800);
                httpConnection = GetHttpConnection(httpInstanceId, retries - 1);
            }
            return httpConnection;
        }

        /// <summary>
        /// Called by WcfEventSenders from other connections. Callback will be called on initial thread
        /// </summary>
        public void InvokeEvent(WcfEvent wcfEvent)
        {
            // Handlers run synchronously on the caller's thread, and an exception from one reaches
            // the caller.
            _wcfStreamHandler?.Invoke(this, wcfEvent);
        }

        public async Task InvokeEventAsync(WcfEvent wcfEvent)
        {
            // Handlers run on a thread-pool task, and the returned task completes once they have
            // all returned.
            await Task.Factory.StartNew(() => _wcfStreamHandler?.Invoke(this, wcfEvent));
        }
        #endregion
        #endregion
    }
}

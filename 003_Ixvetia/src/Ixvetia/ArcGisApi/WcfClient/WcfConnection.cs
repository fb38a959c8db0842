/*
 * Keeps one duplex WCF connection to a service at Url alive and describes it to the owning
 * WcfConnectionManager, and also builds separate duplex, map and service-manager clients for
 * callers. Each periodic tick pings the API version on the shared _client, refreshes instance
 * GUID, connector type and user name, and notifies the manager only when the running status flips.
 * A failed or absent connection clears that identity, aborts an opened client and builds and
 * subscribes a new one through Reconnect. The _clientAnnouncedRunning flag pairs every "up"
 * notification with at most one "down" notification.
 */
using System;
using System.ServiceModel;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference;
using Ixvetia.ArcGisApi.WcfService;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
namespace Ixvetia.ArcGisApi.WcfClient
{
    public class WcfConnection : IWcfConnection
    {
        private readonly log4net.ILog _logger = new DefaultLoggerAdapter<WcfConnection>();
        private DuplexServiceClient _client;
        private readonly IDuplexServiceCallback _eventCallbackHandler;
        private readonly WcfConnectionManager _manager;
        private string _url;
        private string _userName;
        private Guid _instanceGuid;
        private ConnectorType? _connectorType;
        private bool _running;
        /// <summary>
        /// Unix milliseconds of the last discovery event; it stays 0 until GotServiceDiscoveryEvent
        /// runs, so a new connection counts as outdated at first.
        /// </summary>
        private long _lastServiceDiscoveryEventTimestamp;
        private bool _clientAnnouncedRunning = false;

        public string Url { get => _url; set => _url = value; }
        public string UserName { get => _userName; private set => _userName = value; }
        public Guid InstanceGuid { get => _instanceGuid; set => _instanceGuid = value; }
        public ConnectorType? ConnectorType { get => _connectorType; set => _connectorType = value; }
        public bool Running { get => _running; private set => _running = value; }
        private long LastServiceDiscoveryEventTimestamp { get => _lastServiceDiscoveryEventTimestamp; set => _lastServiceDiscoveryEventTimestamp = value; }

        public WcfConnection(WcfConnectionManager manager, string url, IDuplexServiceCallback eventCallbackHandler)
        {
            _eventCallbackHandler = eventCallbackHandler;
            Url = url;
            _manager = manager;
            InstanceGuid = Guid.Empty;
            ConnectorType = null;
        }

        /// <summary>
        /// Outdated when the time since the last discovery event exceeds the configured timeout,
        /// e.g. last event 1,000,000 ms, now 1,012,000 ms, timeout 10 s: 12,000 &gt; 10,000, so
        /// true.
        /// </summary>
        public bool IsOutdatedServiceDiscovery => TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - LastServiceDiscoveryEventTimestamp > Configuration.WcfClientDiscoveryTimeout.TotalMilliseconds;

        public void GotServiceDiscoveryEvent()
        {
            LastServiceDiscoveryEventTimestamp = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
        }

        public void UpdatePeriodically(bool running)
        {
            UpdatePeriodicallyWithRetry(running, 4);
        }

        /// <summary>
        /// The default of 4 allows five ping attempts. A recursive retry runs the whole tick,
        /// including any disconnect handling, and the caller then returns, so Reconnect runs once
        /// per tick at most.
        /// </summary>
        public void UpdatePeriodicallyWithRetry(bool running, int retries = 4)
        {
            // Nothing to do when the caller doesn't want a connection and none is currently
            // running.
            if (!running && !Running)
            {
                return;
            }

            bool connected = false;
            try
            {
                // A null or faulted client raises no exception, so retries are skipped and the
                // tick goes straight to the disconnect path, which creates the client.
                if (_client != null && _client.State != CommunicationState.Faulted)
                {
                    double pingApiVersion = _client.PingApiVersion();
                    // A version mismatch is thrown so it takes the same retry-then-disconnect path
                    // as a communication failure.
                    if (pingApiVersion != Configuration.WcfApiVersion)
                    {
                        throw new ApiException(string.Format(Strings.WcfClientErrorConnectApiVersionNotMatchingTemplate, pingApiVersion, Configuration.WcfApiVersion));
                    }

                    InstanceGuid = _client.GetInstanceGuid();
                    ConnectorType = _client.GetConnectorType();
                    UserName = _client.GetUserName();
                    Running = true;
                    connected = true;
                    // Announces "running" only on the transition from not running, not on every
                    // successful ping.
                    if (!_clientAnnouncedRunning)
                    {
                        _clientAnnouncedRunning = true;
                        _manager.OnWcfClientStatusChanged(this, new WcfStatusEventArgs(_client.Endpoint, InstanceGuid, ConnectorType, true, _client.State));
                    }
                    if (Configuration.IsShowPingArcGisProArcMapDebugInformation)
                    {
                        _logger.Debug(string.Format(Strings.WcfClientDebugTickReceivedTemplate, Url, ConnectorType));
                    }
                }
            }
            catch (Exception ex)
            {
                // Retries ping the same client again; the warning is logged only after the last
                // retry has failed.
                if (retries > 0)
                {
                    UpdatePeriodicallyWithRetry(running, retries - 1);
                    return;
                }
                _logger.Warn(string.Format(Strings.WcfClientErrorPingTemplate, ex.Message));
            }

            if (!connected)
            {
                Running = false;
                // A "stopped" event is sent only if "running" was announced earlier, and it still
                // carries the last known GUID and connector type because those are reset
                // afterwards.
                if (_clientAnnouncedRunning)
                {
                    _manager.OnWcfClientStatusChanged(this, new WcfStatusEventArgs(_client.Endpoint, InstanceGuid, ConnectorType, false, _client.State));
                }
                ConnectorType = null;
                InstanceGuid = Guid.Empty;
                if (Configuration.IsShowPingArcGisProArcMapDebugInformation)
                {
                    _logger.Debug(string.Format(Strings.WcfClientDebugTickNoResponseTemplate, Url, ConnectorType));
                }
                _clientAnnouncedRunning = false;

                try
                {
                    if (_client != null)
                    {
                        // Only an opened channel is aborted; errors while tearing down are
                        // swallowed so reconnection always follows.
                        if (_client.State == CommunicationState.Opened)
                        {
                            _client.Abort();
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
                Reconnect();
            }
        }

        private void Reconnect()
        {
            try
            {
                _client = new DuplexServiceClient(new InstanceContext(_eventCallbackHandler), WcfServer.Binding, new EndpointAddress(Url + Strings.WcfAddressService));
                // An unlimited receive timeout keeps the idle duplex channel from being dropped
                // while it waits for callbacks.
                _client.Endpoint.Binding.ReceiveTimeout = TimeSpan.MaxValue;
                _client.Endpoint.Binding.SendTimeout = WcfConnectionManager.TimeOutCallback;
                // Subscribe registers this connection's callback handler with the service. If it
                // or client creation fails, _client may be left unsubscribed or unchanged, and the
                // next tick finds no working connection and tries again.
                if (_client.State != CommunicationState.Faulted)
                {
                    _client.Subscribe();
                    _logger.Debug(string.Format(Strings.WcfClientDebugSubscribedTemplate, Url, ConnectorType));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns a fresh client with its own WebOfficeCallback, independent of the subscribed
        /// _client; it isn't subscribed here, the caller owns it, and null means construction
        /// failed.
        /// </summary>
        public DuplexServiceClient GetNewDuplexServiceClient()
        {
            try
            {

                var duplexServiceClient = new DuplexServiceClient(new InstanceContext(new App.Callbacks.WebOfficeCallback()), WcfServer.Binding, new EndpointAddress(Url + Strings.WcfAddressService));
                duplexServiceClient.Endpoint.Binding.ReceiveTimeout = TimeSpan.MaxValue;
                duplexServiceClient.Endpoint.Binding.SendTimeout = Configuration.TimeOutWCFClient;
                return duplexServiceClient;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public MapServiceClient GetNewMapServiceClient(TimeSpan? sendingTimeout = null)
        {
            try
            {
                var mapServiceClient = new MapServiceClient(WcfServer.Binding, new EndpointAddress(string.Format(Strings.WcfAddressMapTemplate, Url)));
                mapServiceClient.Endpoint.Binding.ReceiveTimeout = TimeSpan.MaxValue;
                // Callers can override the send timeout per client; otherwise the general WCF
                // client timeout applies.
                mapServiceClient.Endpoint.Binding.SendTimeout = sendingTimeout ?? Configuration.TimeOutWCFClient;
                return mapServiceClient;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public ServiceManagerServiceClient GetNewServiceManagerServiceClient()
        {
            try
            {
                var serviceManagerServiceClient = new ServiceManagerServiceClient(WcfServer.Binding, new EndpointAddress(string.Format(Strings.WcfAddressServiceManagerTemplate, Url)));
                serviceManagerServiceClient.Endpoint.Binding.ReceiveTimeout = TimeSpan.MaxValue;
                // Service-manager calls use their own configured send timeout rather than the
                // general client timeout.
                serviceManagerServiceClient.Endpoint.Binding.SendTimeout = Configuration.TimeOutWCFClientServerManager;
                return serviceManagerServiceClient;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

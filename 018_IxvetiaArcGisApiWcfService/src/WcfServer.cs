/*
 * Hosts a set of WCF services on the first base URL that works and announces the map service
 * through multicast discovery. Start builds one ServiceHost per interface-to-implementation pair
 * through the Unity factory, and each host serves a single instance resolved from the container.
 * It adds an endpoint with the binding chosen by HTTP mode and records the hosts so Stop can close
 * them. The static helpers probe a consecutive range of candidate ports to find addresses that
 * already answer and addresses that are still free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Unity;
using Unity.Resolution;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Helper.Network;
using Ixvetia.Shared.LoggerAdapter;


namespace Ixvetia.ArcGisApi.WcfService {
    /// <summary>
    /// One discovery entry: the server's Guid, its connector type and the base URL that is
    /// broadcast.
    /// </summary>
    public class WcfServerData {
        public Guid Guid { get; set; }
        public ConnectorType ConnectorType { get; set; }
        public string Uri { get; set; }
    }

    
    public class UnityServiceHost : ServiceHost {
        /// <summary>
        /// Resolves the service type from the container and passes the resulting object to
        /// ServiceHost as its singleton instance. WCF accepts such a host only when the service
        /// uses single instance mode.
        /// </summary>
        public UnityServiceHost(IUnityContainer container, Type serviceType, params Uri[] baseAddresses) : base(container.Resolve(serviceType), baseAddresses) { }

        public UnityServiceHost(IUnityContainer container, Type serviceType) : base(container.Resolve(serviceType)) { }
    }

    public class UnityServiceHostFactory : ServiceHostFactory {
        public UnityContainer UnityContainer { get; }

        public UnityServiceHostFactory() {
            UnityContainer = new UnityContainer();
        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses) => new UnityServiceHost(UnityContainer, serviceType, baseAddresses);


        public ServiceHost CreateServiceHostWithType(Type serviceType, Uri[] baseAddresses) => new UnityServiceHost(UnityContainer, serviceType, baseAddresses);

        public ServiceHost CreateServiceHostWithType(Type serviceType) => new UnityServiceHost(UnityContainer, serviceType);

        public ServiceHost CreateServiceHostWithType(Type serviceType, Uri uri) => new UnityServiceHost(UnityContainer, serviceType, uri);
    }

    public abstract class WcfServer {
        public Guid Guid { get; private set; } = Guid.NewGuid();
        private readonly WcfServerDiscovery _discovery = new WcfServerDiscovery();

        protected ILog Logger { get; } = new DefaultLoggerAdapter<WcfServer>();

        protected UnityServiceHostFactory UnityServiceHostFactory { get; } = new UnityServiceHostFactory();

        public string RunningUrl { get; private set; }

        private static string ServiceUriAddress => !IsHttpMode ? IxvetiaArcGisApiResource.NetPipeString : IxvetiaArcGisApiResource.HttpString;


        public static bool IsHttpMode => Configuration.IsWcfHttpModeActivated;
        private static readonly Binding WsDualBinding = new WSDualHttpBinding(WSDualHttpSecurityMode.None) {MaxReceivedMessageSize = int.MaxValue, MaxBufferPoolSize = 524288};
        /// <summary>
        /// Holds the named-pipe binding used when HTTP mode is off. In buffered transfer mode WCF
        /// requires MaxBufferSize to equal MaxReceivedMessageSize, and both are int.MaxValue here.
        /// </summary>
        private static readonly Binding NettcpBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None) {MaxReceivedMessageSize = int.MaxValue, MaxBufferPoolSize = 524288, MaxBufferSize = 2147483647, MaxConnections = 100};

        public static Binding Binding => IsHttpMode ? WsDualBinding : NettcpBinding;

        private readonly List<ServiceHost> _serviceHosts = new List<ServiceHost>();
        private static string DiscoveryServerName => IxvetiaArcGisApiResource.IxvetiaWcfServer;

        public bool Started { get; private set; }
        
        /// <summary>
        /// For example, with WCFPortNr 10 the candidates are 18787 through 18796.
        /// </summary>
        private static List<int> AvailablePorts => Enumerable.Range(18787, Configuration.WCFPortNr).ToList();

        /// <summary>
        /// Tries each base URL in turn. Every service must open on a URL before the method returns,
        /// and the first exception on a URL moves on to the next one. Started is set before the
        /// loop, so a second Start during this run returns at once. If no URL succeeds, Started is
        /// reset, discovery is stopped, and an ApiException carries all the URLs and the last
        /// exception's message.
        /// </summary>
        public void Start(ConnectorType type, Dictionary<Type, Type> services, List<string> urls) {
            if(Started) {
                return;
            }

            _discovery.Start();
            Started = true;
            Exception exception = null;
            foreach(string url in urls) {
                try {
                    Logger.Info(string.Format(IxvetiaArcGisApiResource.WcfServer_Start_Starting_Wcf_Server_for___0__with___1___and_pipe_enabled___2_, type, IsHttpMode, !IsHttpMode));

                    foreach(Type interfaceType in services.Keys) {
                        Type serviceType = services[interfaceType];

                        string wcfServiceUrl = url + IxvetiaArcGisApiResource.BaseAddressSuffix + serviceType.GetTypeNameWithoutGenericArity();
                        ServiceHost host = UnityServiceHostFactory.CreateServiceHostWithType(serviceType, new Uri(wcfServiceUrl));
                        // Stores the full service URL in the AppDomain under a key built from the
                        // interface name, where other code in the same domain can read it with
                        // GetData.
                        AppDomain.CurrentDomain.SetData(IxvetiaArcGisApiResource.Wcf_key + interfaceType.Name, wcfServiceUrl);

                        host.AddServiceEndpoint(interfaceType, Binding, wcfServiceUrl);
                        var behavior = new ServiceMetadataBehavior();
                        
                        if(IsHttpMode) {
                            // HTTP GET metadata needs an HTTP base address, so it is turned on
                            // only in HTTP mode.
                            behavior.HttpGetEnabled = true;
                        }

                        behavior.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
                        
                        host.Description.Behaviors.Add(behavior);
                        host.Open();
                        Logger.Info(string.Format(IxvetiaArcGisApiResource.WcfServer_Start_Started_Wcf_Server_at___0_, wcfServiceUrl));

                        RunningUrl = url;
                        _serviceHosts.Add(host);
                        // Only the map service host is announced, and it is announced with the
                        // base URL rather than the service-specific one.
                        if(interfaceType == typeof(IMapService)) {
                            _discovery.AddDevice(Guid, type, url);
                        }
                    }

                    return;
                }
                catch(Exception e) {
                    exception = e;
                }
            }

            Started = false;
            _discovery.Stop();
            throw new ApiException(string.Format(IxvetiaArcGisApiResource.WcfServer_Start_Cannot_open_hosts_on_url___0__Exception___1__, string.Join(IxvetiaArcGisApiResource.Wcf_url_delimiter, urls), exception?.Message));
        }

        public virtual void Stop(bool stopApi = false) {
            
            if(!Started) {
                return;
            }

            Started = false;
            foreach(var serviceHost in _serviceHosts) {
                // Each host closes on a background task, so Stop returns without waiting and close
                // errors are dropped. The loop variable is captured fresh on each iteration, so
                // clearing the list afterwards does not affect the closes still pending.
                System.Threading.Tasks.Task.Run(
                    () => {
                        try {
                            serviceHost.Close();
                        }
                        catch(Exception) { }
                    }
                );
            }

            _serviceHosts.Clear();
            _discovery.Stop();
        }

        public static Dictionary<int, string> GetPossibleAvailableServices(int maxServicePort) {
            if(IsHttpMode) {
                    // In HTTP mode the whole check is handed to NetworkHelper, and maxServicePort
                    // plays no part.
                    return NetworkHelper.GetNotAvailablePorts(AvailablePorts).Select(c => new Tuple<int, string>(c, string.Format(ServiceUriAddress, c))).ToDictionary(c => c.Item1, c => c.Item2);
            }

            if(maxServicePort < 0) {
                // With the -1 passed by GetNewWcfServiceUrls, the limit becomes the sixth
                // candidate, 18792. With fewer than six candidates, FirstOrDefault gives 0.
                maxServicePort = AvailablePorts.Skip(5).FirstOrDefault();
            }

            // On about one call in eight every candidate port is checked; otherwise ports above
            // maxServicePort are left out.
            bool onlyChecknewPipe = maxServicePort < 0 || new Random().Next(0, 8) == 0;
            return NetworkHelper.GetNotAvailablePipeNrs(ServiceUriAddress, DiscoveryServerName, AvailablePorts.Where(c => onlyChecknewPipe || !(c > maxServicePort)), (url) => {
                    // The probe returns true only when a map service at the URL answers
                    // PingApiVersion. Any failure waits 50 ms and returns false.
                    try {
                        var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                        var endpoint = new EndpointAddress(url);
                        var factory = new ChannelFactory<IMapService>(binding, endpoint);

                        var service = factory.CreateChannel();
                        service.PingApiVersion();
                        factory.Close();
                        return true;
                    }
                    catch(EndpointNotFoundException) {
                        System.Threading.Thread.Sleep(50);
                        return false;
                    }
                    catch(Exception) {
                        System.Threading.Thread.Sleep(50);
                        return false;
                    }
                })
                .Select(c => new Tuple<int, string>(c, string.Format(ServiceUriAddress, c)))
                .ToDictionary(c => c.Item1, c => c.Item2);
        }

        /// <summary>
        ///     Get all wcf service addresses in priority order.
        /// </summary>
        public static List<string> GetNewWcfServiceUrls() {
            var availableServices = GetPossibleAvailableServices(-1);
            // Keeps the candidate ports the helper did not return, in ascending order, and formats
            // each into an address with the port as the format argument.
            return AvailablePorts.Where(c => !availableServices.Keys.Contains(c)).Select(c => string.Format(ServiceUriAddress, c)).ToList();
        }

        public abstract void RegisterModel(IMessageHandler messageHandler);
    }
}

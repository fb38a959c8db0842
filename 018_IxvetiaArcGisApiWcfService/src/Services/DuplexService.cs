/*
 * Exposes one shared WCF service object that keeps a list of duplex callback channels and passes
 * requests and event notifications on to the subscribed clients. It also answers event queries
 * from the injected API object. Clients call Subscribe first, which stores their callback channel
 * in the static collection. The query and notify methods then walk a snapshot of that collection,
 * call each open channel with the API's instance ID, and drop channels that are no longer open.
 * The event getters read the API's Events dictionary and filter it by event type or ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.LoggerAdapter;
using CommunicationState = System.ServiceModel.CommunicationState;
using ICommunicationObject = System.ServiceModel.ICommunicationObject;
using OperationContext = System.ServiceModel.OperationContext;


namespace Ixvetia.ArcGisApi.WcfService.Services {
    /// <summary>
    /// Single instance mode lets UnityServiceHost hand an already resolved object to ServiceHost.
    /// Multiple concurrency means calls run in parallel on that one object, so shared state must
    /// tolerate parallel access.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(
        InstanceContextMode = System.ServiceModel.InstanceContextMode.Single,
        ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple,
        UseSynchronizationContext = false
    )]
    public class DuplexService : BaseService, IDuplexService {
        /// <summary>
        /// Static and shared by all calls, it holds the callback channels of subscribed clients. A
        /// channel leaves it through UnSubscribe, or when a broadcast finds it not in the Opened
        /// state.
        /// </summary>
        private static readonly SynchronizedCollection<IDuplexCallbackService> SubscribedServices = new SynchronizedCollection<IDuplexCallbackService>();
        private readonly IApi _api;
        private readonly ILog _logger = new DefaultLoggerAdapter<DuplexService>();

        public DuplexService(IApi api) {
            _api = api;
            _logger.Info(IxvetiaArcGisApiResource.DuplexService_Init_Created_Wcf_Connection_for_Mapservice);
        }

        public void Dispose() {
            _logger.Info(IxvetiaArcGisApiResource.DuplexService_Init_Closed_Wcf_Connection_for_Mapservice);
        }

        public bool Subscribe() {
            try {
                // Gets the callback channel of the client making this call. Outside a WCF
                // operation OperationContext.Current is null, and the resulting exception makes
                // the method return false.
                IDuplexCallbackService callback = OperationContext.Current.GetCallbackChannel<IDuplexCallbackService>();
                // The lock makes the Contains check and the Add one step, so two parallel
                // Subscribe calls from the same client add its channel only once. A client that is
                // already subscribed also gets true.
                lock(SubscribedServices) {
                    if(!SubscribedServices.Contains(callback)) {
                        SubscribedServices.Add(callback);
                        return true;
                    }
                }

                return true;
            }
            catch {
                return false;
            }
        }

        public bool UnSubscribe() {
            try {
                IDuplexCallbackService callback = OperationContext.Current.GetCallbackChannel<IDuplexCallbackService>();
                // Removing a channel that is not in the list leaves the list unchanged and still
                // returns true.
                SubscribedServices.Remove(callback);
                return true;
            }
            catch {
                return false;
            }
        }

        public List<WebOfficeProject> GetWebOfficeAuthorProjects() {
            var result = new List<WebOfficeProject>();
            // Iterates over a ToList snapshot, so removing dead channels inside the loop does not
            // change the collection being enumerated. Each open channel is asked once, and asked
            // again if the first call throws. A client that fails both times or returns null adds
            // nothing, so the result can be shorter than the subscriber count, or empty.
            SubscribedServices.ToList().ForEach((c) => {
                if(((ICommunicationObject)c).State == CommunicationState.Opened) {
                    WebOfficeProject project = null;

                    try {
                        project = c.GetWebOfficeProject(_api.InstanceID);
                    }
                    catch(Exception) {
                        try {
                            project = c.GetWebOfficeProject(_api.InstanceID); //try again
                        }
                        catch(Exception) {
                            //nevermind
                        }
                    }

                    if(project != null) {
                        result.Add(project);
                    }
                }
                else {
                    // A channel in any state other than Opened, such as Faulted or Closed, is
                    // dropped here.
                    SubscribedServices.Remove(c);
                }
            });

            return result;
        }

        public List<PrintTemplateList> GetWebOfficeAuthorPrintTemplates() {
            var result = new List<PrintTemplateList>();
            // Uses the same snapshot, retry and pruning pattern as GetWebOfficeAuthorProjects,
            // collecting one template list per client that answers.
            SubscribedServices.ToList().ForEach((c) => {
                if(((ICommunicationObject)c).State == CommunicationState.Opened) {
                    PrintTemplateList template = null;

                    try {
                        template = c.GetWebOfficePrintTemplates(_api.InstanceID);
                    }
                    catch(Exception) {
                        try {
                            template = c.GetWebOfficePrintTemplates(_api.InstanceID); //try again
                        }
                        catch(Exception) {
                            //nevermind
                        }
                    }

                    if(template != null) {
                        result.Add(template);
                    }
                }
                else {
                    SubscribedServices.Remove(c);
                }
            });

            return result;
        }

        public void AddEvent(ConnectorType addin, EventType eventType, Guid id) {
            SubscribedServices.ToList().ForEach((c) => {
                if(((ICommunicationObject)c).State == CommunicationState.Opened) {
                    // Each notification runs on its own task, so a slow client does not hold up
                    // the caller or the other clients. The method returns before any delivery
                    // finishes, and a failure after the retry is not reported.
                    Task.Run(() => {
                        try {
                            c.NewEventEventWithId(GetInstanceGuid(), addin, eventType, id);
                        }
                        catch(Exception) {
                            try {
                                c.NewEventEventWithId(GetInstanceGuid(), addin, eventType, id); //try again
                            }
                            catch(Exception) {
                                //nevermind
                            }
                        }
                    });
                }
                else {
                    SubscribedServices.Remove(c);
                }
            });
        }

        public List<ConnectorActionEvent> GetConnectorActionEvents() {
            return _api.Events.Values.OfType<ConnectorActionEvent>().ToList();
        }

        public List<MapStateChangedEvent> GetMapStateChangedEvents() {
            return _api.Events.Values.OfType<MapStateChangedEvent>().ToList();
        }

        public List<LayerEvent> GetLayerEvents() {
            return _api.Events.Values.OfType<LayerEvent>().ToList();
        }

        public LayerEvent GetLayerEventByEventID(Guid id) {
            // Returns null both when the ID is unknown and when the stored event is not a
            // LayerEvent, because of the as cast.
            if(_api.Events.ContainsKey(id)) {
                return _api.Events[id] as LayerEvent;
            }

            return null;
        }

        public Event GetEventByEventID(Guid id) {
            if(_api.Events.ContainsKey(id)) {
                return _api.Events[id];
            }

            return null;
        }

        public List<LayerEvent> GetLayerEventByMapID(Guid id) {
            return _api.Events.Values.OfType<LayerEvent>().Where(c => c.MapId == id).ToList();
        }

        public List<LayerContentChangedEvent> GetLayerContentChangedEvents() {
            return _api.Events.Values.OfType<LayerContentChangedEvent>().ToList();
        }

        public double PingApiVersion() {
            return Configuration.WcfApiVersion;
        }

        public WorkflowType GetWorkflowType() {
            return _api.WorkflowType;
        }

        public Guid GetInstanceGuid() {
            return _api.InstanceID;
        }

        public ConnectorType GetConnectorType() {
            return _api.ConnectorType;
        }

        public string GetUserName() {
            // Reports the account the hosting process runs under, not the identity of the calling
            // client.
            return Environment.UserName;
        }

        public void PingWebOfficeAuthorToMapConnected(Guid mapID) {
            _api.PingWebOfficeAuthorToMapConnected(mapID);
        }
    }
}

/*
 * Exposes HTTP GET endpoints that fan a query out to every available WCF connection and gather the
 * answers into one dictionary keyed by each connection's InstanceGuid. Every method follows the
 * same path: it takes a snapshot of the connection manager's available connections, opens a new
 * duplex service client per connection, and passes that client to WcfHelper.Using with a callback
 * that calls one service operation. The results are added in connection order. With no available
 * connections, each endpoint returns an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Wcf;

namespace Ixvetia.ArcGisApi.Rest.Wcf
{
    public class EventController : ApiController
    {
        [HttpGet]
        [Route("api/v1/Event/TOC/Layer")]
        public Dictionary<Guid, LayerEvent[]> GetLayerEvents()
        {
            // The dictionary is filled inside the per-connection callback. Dictionary.Add throws
            // ArgumentException if two connections report the same InstanceGuid, so each
            // connection must have a distinct InstanceGuid.
            var resultDictionary = new Dictionary<Guid, LayerEvent[]>();
            // ToList copies the available connections so that ForEach can be used. A connection
            // becoming available during the loop is not visited. An exception raised by a callback
            // ends the loop, so later connections are not queried.
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // Each connection contributes its whole LayerEvent array under its own key.
                    // Events from different instances are never merged.
                    resultDictionary.Add(c.InstanceGuid, channel.GetLayerEvents());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Same fan-out as GetLayerEvents, but it asks each instance for its map-state-changed
        /// events.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/MapStateChanged")]
        public Dictionary<Guid, MapStateChangedEvent[]> GetMapStateChangedEvents()
        {
            var resultDictionary = new Dictionary<Guid, MapStateChangedEvent[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetMapStateChangedEvents());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Returns, per instance, the array from GetLayerContentChangedEvents. The singular method
        /// name stands as written.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/LayerContentChanged")]
        public Dictionary<Guid, LayerContentChangedEvent[]> GetLayerContentChangedEvent()
        {
            var resultDictionary = new Dictionary<Guid, LayerContentChangedEvent[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetLayerContentChangedEvents());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Collects each instance's connector action events under that instance's InstanceGuid.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/ConnectorAction")]
        public Dictionary<Guid, ConnectorActionEvent[]> GetConnectorActionEvents()
        {
            var resultDictionary = new Dictionary<Guid, ConnectorActionEvent[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetConnectorActionEvents());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// The id segment binds to a Guid, and that same id is sent to every connection.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/TOC/Layer/Map/{id}")]
        public Dictionary<Guid, LayerEvent[]> GetLayerEventByMap(Guid id)
        {
            var resultDictionary = new Dictionary<Guid, LayerEvent[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // Every connection gets an entry, whatever the service returns for that map
                    // id.
                    resultDictionary.Add(c.InstanceGuid, channel.GetLayerEventByMapID(id));
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Web API attribute routing prefers literal segments over parameter segments. Paths such
        /// as Event/ApiVersion, Event/WorkflowType, Event/ConnectorType and Event/UserName
        /// therefore reach their own actions, not this {id} route.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/{id}")]
        public Dictionary<Guid, Event> GetEventById(Guid id)
        {
            var resultDictionary = new Dictionary<Guid, Event>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // Every connection's answer is stored, including any null returned for an id
                    // that instance does not know.
                    resultDictionary.Add(c.InstanceGuid, channel.GetEventByEventID(id));
                }));
            return resultDictionary;
        }

        /// <summary>
        /// The version is read through the duplex service client. MapController has a separate
        /// ApiVersion action that asks the map service client instead.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/ApiVersion")]
        public Dictionary<Guid, double> GetApiVersion()
        {
            var resultDictionary = new Dictionary<Guid, double>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // One double per instance. With two connections, the result holds two entries,
                    // one per InstanceGuid.
                    resultDictionary.Add(c.InstanceGuid, channel.PingApiVersion());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Gathers each instance's WorkflowType enum value.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/WorkflowType")]
        public Dictionary<Guid, WorkflowType> GetWorkflowType()
        {
            var resultDictionary = new Dictionary<Guid, WorkflowType>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetWorkflowType());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Gathers each instance's ConnectorType enum value.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/ConnectorType")]
        public Dictionary<Guid, ConnectorType> GetConnectorType()
        {
            var resultDictionary = new Dictionary<Guid, ConnectorType>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetConnectorType());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Gathers each instance's user name string.
        /// </summary>
        [HttpGet]
        [Route("api/v1/Event/UserName")]
        public Dictionary<Guid, string> GetUserName()
        {
            var resultDictionary = new Dictionary<Guid, string>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetUserName());
                }));
            return resultDictionary;
        }
    }
}

/*
 * Exposes map queries and a map-extent synchronisation command, each fanned out over every
 * available WCF connection through a new map service client per connection. Each method snapshots
 * the connection manager's connections, runs one map-service call inside WcfHelper.Using, and
 * records the result under the connection's InstanceGuid. Actions are selected by ActionName
 * rather than attribute routes. An empty connection list yields an empty dictionary, or no calls
 * at all for the POST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Shared.Wcf;

namespace Ixvetia.ArcGisApi.Rest.Wcf
{
    public class MapController : ApiController
    {
        [HttpGet]
        [ActionName("Opened")]
        public Dictionary<Guid, Map[]> GetOpenedMap()
        {
            // Dictionary.Add throws ArgumentException on a repeated InstanceGuid, so connection
            // GUIDs must be distinct.
            var resultDictionary = new Dictionary<Guid, Map[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.GetOpenedMap());
                }));
            return resultDictionary;
        }

        [HttpGet]
        [ActionName("OpenedLayerIdentifier")]
        public Dictionary<Guid, string[]> GetOpenedMapLayerIdentifiers()
        {
            // Flattens the layer identifiers of all opened maps into one array per instance. For
            // example, maps with 3 and 2 layers yield 5 identifiers, in map then layer order, with
            // duplicates kept.
            var resultDictionary = new Dictionary<Guid, string[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    // A map whose Layers is null would make SelectMany throw, ending the loop for
                    // the remaining connections.
                    resultDictionary.Add(c.InstanceGuid, channel.GetOpenedMap()
                        .SelectMany(m => m.Layers.Select(l => l.LayerIdentifier)).ToList().ToArray());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// Shares the Opened action name with GetOpenedMap. Web API tells the two apart by the id
        /// parameter.
        /// </summary>
        [HttpGet]
        [ActionName("Opened")]
        public Dictionary<Guid, Map> GetOpened(Guid id, bool iSynchroniseToc = false)
        {
            // Unlike the other actions, a connection is left out when it returns no map. The
            // result can therefore hold fewer entries than there are connections, including none.
            var resultDictionary = new Dictionary<Guid, Map>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    // iSynchroniseToc defaults to false when the query string omits it, and is
                    // passed unchanged to every instance.
                    var map = channel.GetOpenedMapById(id, iSynchroniseToc);
                    if (map != null)
                        resultDictionary.Add(c.InstanceGuid, map);
                }));
            return resultDictionary;
        }

        [HttpGet]
        [ActionName("Selected")]
        public Dictionary<Guid, Map> GetSelectedMap()
        {
            var resultDictionary = new Dictionary<Guid, Map>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    // A null selected map is still added, so every connection appears as a key.
                    resultDictionary.Add(c.InstanceGuid, channel.GetSelectedMap());
                }));
            return resultDictionary;
        }

        [HttpGet]
        [ActionName("ApiVersion")]
        public Dictionary<Guid, double> GetApiVersion()
        {
            var resultDictionary = new Dictionary<Guid, double>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    resultDictionary.Add(c.InstanceGuid, channel.PingApiVersion());
                }));
            return resultDictionary;
        }

        /// <summary>
        /// This POST shares the ApiVersion action name with the GET above. The HTTP verb decides
        /// which of the two runs.
        /// </summary>
        [HttpPost]
        [ActionName("ApiVersion")]
        public void PostSynchroniseMapExtent()
        {
            // Returns nothing. It only triggers SynchroniseMapExtent on each connection in turn.
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewMapServiceClient(), channel =>
                {
                    channel.SynchroniseMapExtent();
                }));
        }
    }
}

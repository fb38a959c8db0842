/*
 * Abstract base for events about a single layer inside a map. It holds the map's identity, the
 * layer id, and the layer before and after the change. Subclasses decide which of the old and new
 * layers are present.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
    [KnownType(typeof(BaseLayer))]
    public abstract class LayerEvent: Event
    {
        [DataMember]
        public Guid MapId { get; set; }
        [DataMember]
        public String? MapUri { get; set; }
        [DataMember]
        public String? MapName { get; set; }
        public LayerEvent(Guid connectorInstanceId, EventType type): base(connectorInstanceId, type) { }

        /// <summary>
        /// TotalPath is copied from the old layer only. When oldLayer is null, as for an added
        /// layer, TotalPath stays null. The map must not be null.
        /// </summary>
        public LayerEvent(Guid connectorInstanceId, EventType type, Map map, Guid layerID, BaseLayer? oldLayer, BaseLayer? newLayer): base(connectorInstanceId, type)
        {
            OldLayer = oldLayer;
            NewLayer = newLayer;

            MapId = map.Id;
            MapUri = map.Uri;
            MapName = map.Name;

            LayerID = layerID;

            TotalPath = oldLayer?.TotalPath;
        }

        [DataMember]
        public List<String>? TotalPath { get; set; }
        [DataMember]
        public Guid LayerID { get; set; }
        [DataMember]
        public BaseLayer? NewLayer { get; set; }
        [DataMember]
        public BaseLayer? OldLayer { get; set; }
    }
}

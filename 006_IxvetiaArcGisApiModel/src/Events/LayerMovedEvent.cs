/*
 * Layer event for a moved layer. It adds the new layer's id and path next to the old path that the
 * base takes from the old layer.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(LayerEvent))]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(BaseLayer))]
    public class LayerMovedEvent : LayerEvent
    {
        public LayerMovedEvent(Guid connectorInstanceId)
            : base(connectorInstanceId, EventType.LayerMoved)
        {
        }

        public LayerMovedEvent(Guid connectorInstanceId, Map map, Guid layerID, BaseLayer oldLayer, BaseLayer newLayer)
            : base(connectorInstanceId, EventType.LayerMoved, map, layerID, oldLayer, newLayer)
        {
            // NewLayer was set by the base constructor, and the null-forgiving operator assumes
            // newLayer is not null; if it is, this line throws. NewLayerID comes from the new
            // layer's own Id, not from the layerID argument.
            NewLayerID = NewLayer!.Id;
            NewTotalPath = NewLayer.TotalPath;
        }

        [DataMember]
        public List<String>? NewTotalPath { get; set; }
        [DataMember]
        public Guid NewLayerID { get; set; }
    }
}

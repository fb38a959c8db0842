/*
 * Layer event for a renamed layer. It adds the new layer's id and path next to the old path that
 * the base takes from the old layer.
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
    [KnownType(typeof(BaseLayer))]
    [KnownType(typeof(LayerEvent))]
    public class LayerRenamedEvent : LayerEvent
    {
        public LayerRenamedEvent(Guid connectorInstanceId)
            : base(connectorInstanceId, EventType.LayerRenamed)
        {
        }

        public LayerRenamedEvent(Guid connectorInstanceId, Map map, Guid layerID, BaseLayer oldLayer, BaseLayer newLayer)
            : base(connectorInstanceId, EventType.LayerRenamed, map, layerID, oldLayer, newLayer)
        {
            // Assumes newLayer is not null and throws otherwise. The id and path come from the new
            // layer object, not from the layerID argument.
            NewLayerID = NewLayer!.Id;
            NewTotalPath = NewLayer.TotalPath;
        }

        [DataMember]
        public List<String>? NewTotalPath { get; set; }
        [DataMember]
        public Guid NewLayerID { get; set; }
    }
}

/*
 * Layer event for a removed layer. The full constructor passes null as the new layer, so the base
 * fills TotalPath from the old layer and leaves NewLayer null.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseLayer))]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(LayerEvent))]
    public class LayerRemovedEvent : LayerEvent
    {
        public LayerRemovedEvent(Guid connectorInstanceId)
            : base(connectorInstanceId, EventType.LayerRemoved)
        {
        }

        public LayerRemovedEvent(Guid connectorInstanceId, Map map, Guid layerID, BaseLayer oldLayer)
            : base(connectorInstanceId, EventType.LayerRemoved, map, layerID, oldLayer, null)
        {
        }
    }
}

/*
 * Layer event for a newly added layer. The full constructor passes null as the old layer, so the
 * base sets only NewLayer and leaves TotalPath null.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(LayerEvent))]
    [KnownType(typeof(BaseLayer))]
    public class LayerAddedEvent : LayerEvent
    {
        public LayerAddedEvent(Guid connectorInstanceId)
            : base(connectorInstanceId, EventType.LayerAdded)
        {
        }

        public LayerAddedEvent(Guid connectorInstanceId, Map map, Guid layerID, BaseLayer newLayer)
            : base(connectorInstanceId, EventType.LayerAdded, map, layerID, null, newLayer)
        {
        }
    }
}

/*
 * Event for the RepModels connector action; it fixes the event type to ConnectorActionRepModels
 * and forwards the connector instance id and selected map id.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
    public class ConnectorActionRepModelEvent : ConnectorActionEvent
    {
        public ConnectorActionRepModelEvent(Guid connectorInstanceId, Guid selectedMapId) : base(connectorInstanceId, EventType.ConnectorActionRepModels, selectedMapId)
        {
        }
    }
}

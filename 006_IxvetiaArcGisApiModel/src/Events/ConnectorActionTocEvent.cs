/*
 * Event for the TOC connector action; it fixes the event type to ConnectorActionToc and forwards
 * the connector instance id and selected map id.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
	[DataContract]
	[KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
	public class ConnectorActionTocEvent : ConnectorActionEvent
    {
        public ConnectorActionTocEvent(Guid connectorInstanceId, Guid selectedMapId) : base(connectorInstanceId, EventType.ConnectorActionToc, selectedMapId)
        {
        }
    }
}

/*
 * Event for the selection color connector action; it fixes the event type to
 * ConnectorActionSelectionColor and forwards the connector instance id and selected map id.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
	[DataContract]
	[KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
	public class ConnectorActionSelectionColorEvent : ConnectorActionEvent
    {

        public ConnectorActionSelectionColorEvent(Guid connectorInstanceId, Guid selectedMapId) : base(connectorInstanceId, EventType.ConnectorActionSelectionColor, selectedMapId)
        {
        }
    }
}

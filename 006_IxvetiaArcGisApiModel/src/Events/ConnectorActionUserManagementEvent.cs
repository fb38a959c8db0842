/*
 * Event for the user management connector action; it fixes the event type to
 * ConnectorActionUserManagement and forwards the connector instance id and selected map id.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
	[DataContract]
	[KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
	public class ConnectorActionUserManagementEvent : ConnectorActionEvent
    {
        public ConnectorActionUserManagementEvent(Guid connectorInstanceId, Guid selectedMapId) : base(connectorInstanceId, EventType.ConnectorActionUserManagement, selectedMapId)
        {
        }
    }
}

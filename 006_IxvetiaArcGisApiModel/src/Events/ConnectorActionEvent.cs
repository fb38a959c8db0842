/*
 * Abstract base for connector action events. It adds the id of the map selected when the action
 * happened to the connector instance id and event type that Event already holds.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
	[DataContract]
	[KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
	public abstract class ConnectorActionEvent : Event
    {
        private Guid _selectedMapId;

        /// <summary>
        /// Marked as DataMember, so the selected map id is serialized with the event by a data
        /// contract serializer.
        /// </summary>
        [DataMember]
        public Guid SelectedMapId
        {
            get { return _selectedMapId; }
            set { _selectedMapId = value; }
        }

        public ConnectorActionEvent(Guid connectorInstanceId, EventType type, Guid selectedMapId) :
            base(connectorInstanceId, type)
        {
            SelectedMapId = selectedMapId;
        }
    }
}

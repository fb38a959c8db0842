/*
 * Event for the bookmarks connector action; it fixes the event type to ConnectorActionBookmarks
 * and hands the connector instance id and selected map id to ConnectorActionEvent.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
	[DataContract]
	[KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
	public class ConnectorActionBookmarksEvent : ConnectorActionEvent
    {

        public ConnectorActionBookmarksEvent(Guid connectorInstanceId, Guid selectedMapId) : base(connectorInstanceId, EventType.ConnectorActionBookmarks, selectedMapId)
        {
        }
    }
}

/*
 * Abstract base for every model event that is serialized by DataContract. The KnownType list lets
 * the serializer rebuild the concrete subclass behind an Event reference. Each constructed event
 * gets a new random ID, stores its connector instance and EventType, and is stamped with the UTC
 * creation time through _Time. The serializer does not run constructors, so a deserialized event
 * takes its ID and time only from the data.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(HttpResponseMessageEvent))]
    [KnownType(typeof(HttpResponseMessageEventType))]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(MapAddedEvent))]
    [KnownType(typeof(MapRemovedEvent))]
    [KnownType(typeof(MapRenamedEvent))]
    [KnownType(typeof(MapStateChangedEvent))]
    [KnownType(typeof(ConnectorActionBookmarksEvent))]
    [KnownType(typeof(ConnectorActionRepModelEvent))]
    [KnownType(typeof(ConnectorActionSelectionColorEvent))]
    [KnownType(typeof(ConnectorActionTocEvent))]
    [KnownType(typeof(ConnectorActionUserManagementEvent))]
    [KnownType(typeof(ConnectorActionEvent))]
    [KnownType(typeof(LayerContentChangedEvent))]
    [KnownType(typeof(LayerAddedEvent))]
    [KnownType(typeof(LayerRemovedEvent))]
    [KnownType(typeof(LayerMovedEvent))]
    [KnownType(typeof(LayerRenamedEvent))]
    [KnownType(typeof(LayerEvent))]
    [KnownType(typeof(MapPublishedEvent))]
    public abstract class Event: ISerialisationListWithGuID
    {
        [DataMember]
        public DateTime UtcEventTime { get => _Time; set => _Time = value; }
        [DataMember]
        public EventType Type { get; set; }
        [DataMember]
        public Guid ConnectorInstanceID { get; set; }
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// The field initializer sets the creation time. It is protected so a subclass can replace
        /// it with a supplied time, as MapPublishedEvent does.
        /// </summary>
        protected DateTime _Time = DateTime.UtcNow;


        public Event(Guid connectorInstanceId, EventType type)
        {
            ConnectorInstanceID = connectorInstanceId;
            ID = Guid.NewGuid();
            Type = type;
        }

        /// <summary>
        /// Example: an event made 10 minutes ago returns true for a 5-minute span. It returns false
        /// when the span equals the age exactly, because the comparison is strict.
        /// </summary>
        public bool IsEventOlderThan(TimeSpan span)
        {
            return (DateTime.UtcNow - UtcEventTime) > span;
        }
    }
}

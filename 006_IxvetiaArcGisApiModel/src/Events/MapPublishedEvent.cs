/*
 * Event recording that a map was published, with its name, id, URL and optional portal, user and
 * organisation. Both constructors pass Guid.Empty as the connector instance, so the event is not
 * tied to any connector.
 */
#nullable enable
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(Event))]
    [KnownType(typeof(MapPublishedEvent.PublishedLayerType))]
    [KnownType(typeof(BaseLayer))]
    public class MapPublishedEvent : Event
    {
        /// <summary>
        /// Nested enum, listed as a known type on the class.
        /// </summary>
        public enum PublishedLayerType
        {
            WebTileLayer = 0,
            WebFeatureLayer = 1,
            UnknownLayer = 2
        }

        [DataMember]
        public String Name { get; set; } = null!;
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public Guid IdOfMapWithSameName { get; set; }
        [DataMember]
        public String? Url { get; set; }

        [DataMember]
        public String? Portal { get; set; }

        [DataMember]
        public String? User { get; set; }

        [DataMember]
        public String? Organisation { get; set; }


        /// <summary>
        /// Leaves Name null despite its non-nullable declaration, both Guids empty, and the time
        /// set to construction.
        /// </summary>
        public MapPublishedEvent() : base(Guid.Empty, EventType.MapPublished)
        {
            // Do nothing
        }

        public MapPublishedEvent(Guid id, String name, Guid idOfMapWithSameName, String url, String? portal,
            DateTime eventTime, PublishedLayerType type, String? organisation, String? user)
            : base(Guid.Empty, EventType.MapPublished)
        {
            Name = name;
            Id = id;
            IdOfMapWithSameName = idOfMapWithSameName;
            // Replaces the creation timestamp, so UtcEventTime reports the supplied time. The
            // value is stored as given, with no conversion to UTC.
            _Time = eventTime;
            Url = url;
            Portal = portal;
            User = user;
            Organisation = organisation;
        }
    }
}

/*
 * Event for a change to a map as a whole, with the kind of change in MapChangedType and the map
 * identified by Uri. Every constructor fixes the base type to MapStateChanged. The added, removed
 * and renamed subclasses all use the overload that takes a map.
 */
#nullable enable
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(Event))]
    [KnownType(typeof(MapChangedEventType))]
    public class MapStateChangedEvent : Event
    {
        [DataMember]
        public MapChangedEventType MapChangedType { get; set; }
        [DataMember]
        public String? MapUri { get; set; }
        [DataMember]
        public String? MapName { get; set; }

        /// <summary>
        /// MapChangedType keeps its zero enum value, and both strings stay null.
        /// </summary>
        public MapStateChangedEvent(Guid connectorInstanceId) : base(connectorInstanceId, EventType.MapStateChanged)
        {
            // Do nothing
        }

        public MapStateChangedEvent(Guid connectorInstanceId,  MapChangedEventType type)
            : base(connectorInstanceId, EventType.MapStateChanged)
        {
            MapChangedType = type;
            MapUri = null;
            MapName = null;
        }

        /// <summary>
        /// Only the Uri is copied from the map. MapName stays null, so subclasses that use this
        /// overload carry no map name.
        /// </summary>
        public MapStateChangedEvent(Guid connectorInstanceId, Map map, MapChangedEventType type)
            : base(connectorInstanceId, EventType.MapStateChanged)
        {
            MapChangedType = type;
            MapUri = map.Uri;
        }

        public MapStateChangedEvent(Guid connectorInstanceId, String mapUri, MapChangedEventType type)
            : base(connectorInstanceId, EventType.MapStateChanged)
         {
            MapChangedType = type;
            MapUri = mapUri;
            MapName = null;
        }
    }
}

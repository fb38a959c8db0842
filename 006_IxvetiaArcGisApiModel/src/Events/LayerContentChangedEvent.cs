/*
 * Event for a change inside a layer's content. It derives from Event directly rather than
 * LayerEvent, so it declares its own map fields. The four constructors build on each other, adding
 * in turn the map's Id, Name and Uri, then the layer, then a list of content strings. The
 * overloads that take a map dereference it and throw if it is null.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(LayerEvent))]
    [KnownType(typeof(BaseLayer))]
    public class LayerContentChangedEvent : Event
    {
        [DataMember]
        public Guid MapId { get; set; }
        [DataMember]
        public String? MapUri { get; set; }
        [DataMember]
        public String? MapName { get; set; }
        [DataMember]
        public BaseLayer? Layer { get; set; }
        [DataMember]
        public ContentChangedType ChangedType { get; set; }
        [DataMember]
        public List<String>? ContentStrings { get; set; }

        /// <summary>
        /// With only a change type, MapId stays Guid.Empty, and the map strings, Layer and
        /// ContentStrings stay null.
        /// </summary>
        public LayerContentChangedEvent(Guid connectorInstanceId, ContentChangedType type)
            : base(connectorInstanceId, EventType.LayerContentChanged)
        {
            ChangedType = type;
        }

        public LayerContentChangedEvent(Guid connectorInstanceId, Map map, ContentChangedType type)
            : base(connectorInstanceId, EventType.LayerContentChanged)
        {
            MapId = map.Id;
            MapName = map.Name;
            MapUri = map.Uri;
            ChangedType = type;
        }

        public LayerContentChangedEvent(Guid connectorInstanceId, Map map, BaseLayer layer, ContentChangedType type)
            : base(connectorInstanceId, EventType.LayerContentChanged)
        {
            ChangedType = type;
            Layer = layer;

            MapId = map.Id;
            MapName = map.Name;
            MapUri = map.Uri;
        }

        /// <summary>
        /// The list reference is stored as given and not copied, so later changes the caller makes
        /// to the list appear in the event.
        /// </summary>
        public LayerContentChangedEvent(Guid connectorInstanceId, Map map, BaseLayer layer, ContentChangedType type, List<String> contentStrings)
            : base(connectorInstanceId, EventType.LayerContentChanged)
        {
            ChangedType = type;
            Layer = layer;

            MapId = map.Id;
            MapName = map.Name;
            MapUri = map.Uri;

            ContentStrings = contentStrings;
        }
    }
}

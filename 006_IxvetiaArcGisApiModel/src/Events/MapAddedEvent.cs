/*
 * Map state change tagged MapAdded. The base constructor copies only the new map's Uri, so MapName
 * stays null.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(Event))]
    [KnownType(typeof(MapStateChangedEvent))]
    [KnownType(typeof(MapChangedEventType))]
    public class MapAddedEvent : MapStateChangedEvent
    {
        public MapAddedEvent(Guid connectorInstanceId, Map newMap)
            : base(connectorInstanceId, newMap, MapChangedEventType.MapAdded) { }
    }
}

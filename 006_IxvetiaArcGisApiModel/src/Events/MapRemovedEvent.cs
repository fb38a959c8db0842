/*
 * Map state change tagged MapRemoved. The base constructor records only the removed map's Uri, so
 * MapName stays null.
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
    public class MapRemovedEvent : MapStateChangedEvent
    {
        public MapRemovedEvent(Guid connectorInstanceId, Map oldMap) : base(connectorInstanceId, oldMap, MapChangedEventType.MapRemoved)
        {
        }
    }
}

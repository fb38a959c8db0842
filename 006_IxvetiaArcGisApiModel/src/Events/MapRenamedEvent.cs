/*
 * Map state change tagged MapRenamed. The base copies the new map's Uri, and this class keeps the
 * old map's name. MapName is not set, so it stays null.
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
    [KnownType(typeof(MapStateChangedEvent))]
    public class MapRenamedEvent : MapStateChangedEvent
    {
        [DataMember]
        public String OldMapName { get; set; }

        public MapRenamedEvent(Guid connectorInstanceId, Map newMap, Map oldMap)
            : base(connectorInstanceId, newMap, MapChangedEventType.MapRenamed)
        {
            OldMapName = oldMap.Name;
        }
    }
}

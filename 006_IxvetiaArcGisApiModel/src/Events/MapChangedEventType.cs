using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    /// <summary>
    /// What happened to a map (MapStateChangedEvent). Values are the wire values of the generated
    /// client copy; the other names used by the connectors stand for the same members.
    /// </summary>
    [DataContract(Name = "MapChangedEventType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public enum MapChangedEventType : int
    {
        [EnumMember] MapRenamed = 0,
        [EnumMember] MapSaved = 1,
        [EnumMember] MapClosed = 2,
        [EnumMember] MapOpened = 3,
        [EnumMember] MapRemoved = 4,
        [EnumMember] MapAdded = 5,
        [EnumMember] ConnectorRecordingStarted = 6,
        [EnumMember] ConnectorRecordingStopped = 7,

        RecordEventsStarted = ConnectorRecordingStarted,
        RecordEventsStopped = ConnectorRecordingStopped,
        // project/document opened (ArcGIS Pro: Initialised, ArcMap: MapChanged)
        Initialised = MapOpened,
        MapChanged = MapOpened,
        Saved = MapSaved,
        // project closed: all maps are gone
        Deleted = MapRemoved,
    }
}

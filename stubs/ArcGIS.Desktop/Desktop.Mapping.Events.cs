// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Mapping.Events): the map, layer and table events the connector
// subscribes to; the host publishes them.
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events
{
    /// <summary>
    /// The argument classes here are empty, while the SDK's carry the affected maps, layers, views
    /// or tables (for example LayerEventsArgs.Layers), so a subscriber here learns only that the
    /// event happened.
    /// </summary>
    public class MapRemovedEventArgs
    {
    }

    public class LayerEventsArgs
    {
    }

    public class ActiveMapViewChangedEventArgs
    {
    }

    public class MapMemberPropertiesChangedEventArgs
    {
    }

    public class MapPropertyChangedEventArgs
    {
    }

    public class StandaloneTableEventArgs
    {
    }

    public class MapRemovedEvent : PresentationEvent<MapRemovedEvent, MapRemovedEventArgs> { }

    public class LayersAddedEvent : PresentationEvent<LayersAddedEvent, LayerEventsArgs> { }

    public class LayersRemovedEvent : PresentationEvent<LayersRemovedEvent, LayerEventsArgs> { }

    public class LayersMovedEvent : PresentationEvent<LayersMovedEvent, LayerEventsArgs> { }

    public class ActiveMapViewChangedEvent : PresentationEvent<ActiveMapViewChangedEvent, ActiveMapViewChangedEventArgs> { }

    public class MapMemberPropertiesChangedEvent : PresentationEvent<MapMemberPropertiesChangedEvent, MapMemberPropertiesChangedEventArgs> { }

    public class MapPropertyChangedEvent : PresentationEvent<MapPropertyChangedEvent, MapPropertyChangedEventArgs> { }

    public class StandaloneTablesAddedEvent : PresentationEvent<StandaloneTablesAddedEvent, StandaloneTableEventArgs> { }

    public class StandaloneTablesRemovedEvent : PresentationEvent<StandaloneTablesRemovedEvent, StandaloneTableEventArgs> { }
}

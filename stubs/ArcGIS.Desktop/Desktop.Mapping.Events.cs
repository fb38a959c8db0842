// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Mapping.Events): the map, layer and table events the connector
// subscribes to; the host publishes them.
using System.Collections.Generic;
using ArcGIS.Core.Events;

namespace ArcGIS.Desktop.Mapping.Events
{
    public class MapRemovedEventArgs
    {
        public MapRemovedEventArgs(string mapPath)
        {
            MapPath = mapPath;
        }

        public string MapPath { get; }
    }

    public class LayerEventsArgs
    {
        public LayerEventsArgs(IEnumerable<Layer> layers)
        {
            Layers = new List<Layer>(layers);
        }

        public IReadOnlyList<Layer> Layers { get; }
    }

    public class ActiveMapViewChangedEventArgs
    {
        public ActiveMapViewChangedEventArgs(MapView incomingView)
        {
            IncomingView = incomingView;
        }

        public MapView IncomingView { get; }
    }

    public class MapMemberPropertiesChangedEventArgs
    {
    }

    public class MapPropertyChangedEventArgs
    {
    }

    public class StandaloneTableEventArgs
    {
        public StandaloneTableEventArgs(IEnumerable<StandaloneTable> tables)
        {
            Tables = new List<StandaloneTable>(tables);
        }

        public IReadOnlyList<StandaloneTable> Tables { get; }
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

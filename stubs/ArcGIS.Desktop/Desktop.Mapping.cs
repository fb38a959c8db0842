// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Mapping): maps, layers, standalone tables, the active map view,
// bookmarks, symbol and colour factories. Maps and layers are built in memory: the public constructors and the
// AddLayer/AddStandaloneTable methods are how a stand-in project describes its content.
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping
{
    /// <summary>What holds layers: a map or a composite layer.</summary>
    public interface ILayerContainer
    {
    }

    public interface IDisplayTable
    {
        Table GetTable();
    }

    public class FieldDescription
    {
        public FieldDescription(Field field)
        {
            Name = field.Name;
            Type = field.FieldType;
            IsVisible = true;
        }

        public string Name { get; }
        public FieldType Type { get; }
        public bool IsVisible { get; set; }
    }

    public class Map : ILayerContainer
    {
        private readonly List<Layer> _layers = new List<Layer>();
        private readonly List<StandaloneTable> _tables = new List<StandaloneTable>();
        private readonly List<Bookmark> _bookmarks = new List<Bookmark>();
        private CIMMap _definition;
        private readonly Envelope _fullExtent;

        public Map(string name, SpatialReference spatialReference = null, Envelope fullExtent = null)
        {
            Name = name;
            URI = "CIMPATH=map_" + Guid.NewGuid().ToString("N") + ".xml";
            SpatialReference = spatialReference;
            _fullExtent = fullExtent;
            _definition = new CIMMap { MapType = MapType.Map };
        }

        public string Name { get; }
        public string URI { get; }
        public double ReferenceScale { get; set; }
        public SpatialReference SpatialReference { get; }
        public IReadOnlyList<StandaloneTable> StandaloneTables => _tables;

        /// <summary>
        /// There is no thread check here, and the same holds for SetDefinition and the Layer
        /// definition methods. In the Pro SDK, reading or writing a CIM definition must run on the
        /// main CIM thread through QueuedTask.Run and throws otherwise.
        /// </summary>
        public CIMMap GetDefinition() => _definition.Clone();

        public void SetDefinition(CIMMap definition) => _definition = definition.Clone();

        public IReadOnlyList<Bookmark> GetBookmarks() => _bookmarks;

        /// <summary>
        /// Returns the extent given to the constructor, or null when none was given. Pro computes
        /// the extent from the map's layers, but here adding layers never changes it.
        /// </summary>
        public Envelope CalculateFullExtent() => _fullExtent;

        /// <summary>All layers, depth first in table-of-contents order, composite layers before their children.</summary>
        public IReadOnlyList<Layer> GetLayersAsFlattenedList()
        {
            var result = new List<Layer>();
            AddFlattened(_layers, result);
            return result;
        }

        private static void AddFlattened(IEnumerable<Layer> layers, List<Layer> result)
        {
            foreach (var layer in layers)
            {
                result.Add(layer);
                if (layer is CompositeLayer composite) AddFlattened(composite.Layers, result);
            }
        }

        public T AddLayer<T>(T layer) where T : Layer
        {
            _layers.Add(layer);
            layer.Attach(this, this);
            return layer;
        }

        public StandaloneTable AddStandaloneTable(StandaloneTable table)
        {
            _tables.Add(table);
            table.Map = this;
            return table;
        }

        public Bookmark AddBookmark(string name, Envelope location)
        {
            var bookmark = new Bookmark(name, location);
            _bookmarks.Add(bookmark);
            return bookmark;
        }
    }

    public class MapProjectItem
    {
        private readonly Map _map;

        public MapProjectItem(Map map)
        {
            _map = map;
        }

        public string Name => _map.Name;

        public Map GetMap() => _map;
    }

    public class MapView
    {
        public MapView(Map map, Envelope extent = null)
        {
            Map = map;
            Extent = extent;
        }

        /// <summary>The view the user works in; the host sets it when a map view is opened.</summary>
        public static MapView Active { get; set; }

        public Map Map { get; }
        public Envelope Extent { get; }
    }

    public class Bookmark
    {
        private readonly CIMBookmark _definition;

        public Bookmark(string name, Envelope location)
        {
            Name = name;
            _definition = new CIMBookmark { Location = location };
        }

        public string Name { get; }

        public CIMBookmark GetDefinition() => _definition;
    }

    public class Layer
    {
        private CIMBaseLayer _definition;

        public Layer(string name) : this(name, new CIMBaseLayer())
        {
        }

        protected Layer(string name, CIMBaseLayer definition)
        {
            Name = name;
            URI = "CIMPATH=layer_" + Guid.NewGuid().ToString("N") + ".xml";
            _definition = definition;
        }

        public string Name { get; private set; }
        public string URI { get; }
        public Map Map { get; private set; }
        public ILayerContainer Parent { get; private set; }

        internal void Attach(Map map, ILayerContainer parent)
        {
            Map = map;
            Parent = parent;
            if (this is CompositeLayer composite)
                foreach (var child in composite.Layers) child.Attach(map, composite);
        }

        /// <summary>A copy: changes reach the layer only through SetDefinition.</summary>
        public CIMBaseLayer GetDefinition() => _definition.Clone();

        public void SetDefinition(CIMBaseLayer definition) => _definition = definition.Clone();

        /// <summary>Throws NotSupportedException for layers whose name is fixed (see CanSetName).</summary>
        public void SetName(string name)
        {
            if (!CanSetName) throw new NotSupportedException($"The name of layer {Name} cannot be changed.");
            Name = name;
        }

        /// <summary>Stand-in switch: false makes SetName fail as Pro does for locked layers.</summary>
        public bool CanSetName { get; set; } = true;
    }

    public class CompositeLayer : Layer, ILayerContainer
    {
        private readonly List<Layer> _layers = new List<Layer>();

        public CompositeLayer(string name) : base(name)
        {
        }

        public IReadOnlyList<Layer> Layers => _layers;

        public T AddLayer<T>(T layer) where T : Layer
        {
            _layers.Add(layer);
            layer.Attach(Map, this);
            return layer;
        }
    }

    public class GroupLayer : CompositeLayer
    {
        public GroupLayer(string name) : base(name)
        {
        }
    }

    public class BasicFeatureLayer : Layer, IDisplayTable
    {
        private readonly FeatureClass _featureClass;
        private readonly List<FieldDescription> _fieldDescriptions;

        protected BasicFeatureLayer(string name, FeatureClass featureClass, CIMDataConnection dataConnection)
            : base(name, new CIMFeatureLayer { FeatureTable = new CIMFeatureTable { DataConnection = dataConnection } })
        {
            _featureClass = featureClass;
            _fieldDescriptions = featureClass?.GetDefinition().GetFields().Select(f => new FieldDescription(f)).ToList() ?? new List<FieldDescription>();
        }

        public Table GetTable() => _featureClass;

        /// <summary>
        /// Hands out the same list on every call, so a change to an entry's IsVisible sticks at
        /// once. In Pro the returned list is a copy, and changes take effect only through
        /// SetFieldDescriptions.
        /// </summary>
        public List<FieldDescription> GetFieldDescriptions() => _fieldDescriptions;
    }

    public class FeatureLayer : BasicFeatureLayer
    {
        public FeatureLayer(string name, FeatureClass featureClass, CIMDataConnection dataConnection = null) : base(name, featureClass, dataConnection)
        {
        }

        public FeatureClass GetFeatureClass() => (FeatureClass)GetTable();
    }

    public class AnnotationLayer : CompositeLayer
    {
        public AnnotationLayer(string name) : base(name)
        {
        }
    }

    public class AnnotationSubLayer : Layer
    {
        public AnnotationSubLayer(string name) : base(name)
        {
        }
    }

    public class RasterLayer : Layer
    {
        public RasterLayer(string name) : base(name)
        {
        }
    }

    public class ImageServiceLayer : Layer
    {
        public ImageServiceLayer(string name) : base(name)
        {
        }
    }

    public class TiledServiceLayer : Layer
    {
        public TiledServiceLayer(string name) : base(name)
        {
        }
    }

    public class MosaicLayer : CompositeLayer
    {
        public MosaicLayer(string name) : base(name)
        {
        }
    }

    public class DynamicServiceLayer : CompositeLayer
    {
        public DynamicServiceLayer(string name) : base(name)
        {
        }
    }

    public class ServiceCompositeSubLayer : CompositeLayer
    {
        public ServiceCompositeSubLayer(string name) : base(name)
        {
        }
    }

    public class ServiceSubLayer : Layer
    {
        public ServiceSubLayer(string name) : base(name)
        {
        }
    }

    public class StandaloneTable : IDisplayTable
    {
        private readonly Table _table;
        private readonly CIMDataConnection _dataConnection;
        private readonly List<FieldDescription> _fieldDescriptions;
        private CIMStandaloneTable _definition;

        /// <summary>A null table makes GetTable throw, as a table with a broken data source does.</summary>
        public StandaloneTable(string name, Table table, CIMDataConnection dataConnection = null)
        {
            Name = name;
            _table = table;
            _dataConnection = dataConnection;
            _definition = new CIMStandaloneTable();
            _fieldDescriptions = table?.GetDefinition().GetFields().Select(f => new FieldDescription(f)).ToList() ?? new List<FieldDescription>();
        }

        public string Name { get; }
        public Map Map { get; internal set; }

        public CIMStandaloneTable GetDefinition() => _definition.Clone();

        public void SetDefinition(CIMStandaloneTable definition) => _definition = definition.Clone();

        public Table GetTable() => _table ?? throw new InvalidOperationException($"The data source of table {Name} is broken.");

        public CIMDataConnection GetDataConnection() => _dataConnection;

        public List<FieldDescription> GetFieldDescriptions() => _fieldDescriptions;
    }

    public enum SimpleLineStyle
    {
        Solid,
        DashDot
    }

    public class SymbolFactory
    {
        public static SymbolFactory Instance { get; } = new SymbolFactory();

        /// <summary>
        /// The lineStyle argument is ignored, so every symbol carries only colour and width and
        /// DashDot comes out like Solid. Pro's factory builds the dashed pattern for the style it
        /// is given.
        /// </summary>
        public CIMLineSymbol ConstructLineSymbol(CIMColor color, double width, SimpleLineStyle lineStyle)
        {
            return new CIMLineSymbol { Color = color, Width = width };
        }
    }

    public class ColorFactory
    {
        public static ColorFactory Instance { get; } = new ColorFactory();

        public CIMColor CreateColor(System.Windows.Media.Color color)
        {
            return new CIMRGBColor { Values = new double[] { color.R, color.G, color.B, color.A * 100.0 / 255 } };
        }
    }

    public static class SymbolExtensionMethods
    {
        public static double GetSize(this CIMPointSymbol symbol) => symbol.Size;

        public static double GetSize(this CIMLineSymbol symbol) => symbol.Width;

        public static double GetSize(this CIMPolygonSymbol symbol) => symbol.OutlineWidth;

        public static CIMColor GetOutlineColor(this CIMPolygonSymbol symbol) => symbol.OutlineColor;
    }
}

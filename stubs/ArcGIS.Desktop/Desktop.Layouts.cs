// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Layouts): a layout page with named elements, the active layout
// view with its selection, and the element factory the printing galleries use.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Layouts
{
    public class Element
    {
        private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();

        internal Element(Envelope bounds)
        {
            Bounds = bounds;
        }

        public string Name { get; private set; }
        /// <summary>Where the element sits on the page, in page units.</summary>
        public Envelope Bounds { get; }

        public void SetName(string name) => Name = name;

        public void SetCustomProperty(string key, string value) => _customProperties[key] = value;

        public string GetCustomProperty(string key) => _customProperties.TryGetValue(key, out var value) ? value : null;
    }

    public class GraphicElement : Element
    {
        private CIMGraphic _graphic;

        internal GraphicElement(Envelope bounds, CIMGraphic graphic) : base(bounds)
        {
            _graphic = graphic;
        }

        public CIMGraphic Graphic => _graphic;

        public void SetGraphic(CIMGraphic graphic) => _graphic = graphic;
    }

    public class MapFrame : Element
    {
        internal MapFrame(Envelope bounds, Map map) : base(bounds)
        {
            Map = map;
        }

        public Map Map { get; private set; }

        public void SetMap(Map map) => Map = map;
    }

    public class ScaleBar : Element
    {
        internal ScaleBar(Envelope bounds) : base(bounds)
        {
        }
    }

    public class TableFrame : Element
    {
        internal TableFrame(Envelope bounds) : base(bounds)
        {
        }
    }

    public class Layout
    {
        private readonly CIMPage _page;
        private readonly List<Element> _elements = new List<Element>();

        public Layout(CIMPage page)
        {
            _page = page;
        }

        public CIMPage GetPage() => _page;

        public IReadOnlyList<Element> GetElements() => _elements;

        /// <summary>The first element of that name, or null.</summary>
        public Element FindElement(string name) => _elements.FirstOrDefault(e => e.Name == name);

        internal T AddElement<T>(T element) where T : Element
        {
            _elements.Add(element);
            return element;
        }
    }

    public class LayoutView
    {
        private List<Element> _selection = new List<Element>();

        public LayoutView(Layout layout)
        {
            Layout = layout;
        }

        /// <summary>The layout view the user works in; the host sets it when a layout is opened.</summary>
        public static LayoutView Active { get; set; }

        public Layout Layout { get; }

        public void SelectElements(IReadOnlyList<Element> elements) => _selection = elements.ToList();

        public IReadOnlyList<Element> GetSelectedElements() => _selection;
    }

    public class LayoutElementFactory
    {
        public static LayoutElementFactory Instance { get; } = new LayoutElementFactory();

        /// <summary>
        /// The SDK's factory methods must run on the main CIM thread and throw elsewhere; this stub
        /// never checks which thread calls any of its factory methods.
        /// </summary>
        public MapFrame CreateMapFrame(Layout layout, Envelope envelope, Map map = null)
        {
            return layout.AddElement(new MapFrame(envelope, map));
        }

        /// <summary>
        /// This stub ignores mapFrame and records a zero-size envelope at location, while the SDK
        /// links the scale bar to the map frame's map.
        /// </summary>
        public ScaleBar CreateScaleBar(Layout layout, Coordinate2D location, MapFrame mapFrame)
        {
            return layout.AddElement(new ScaleBar(new Envelope(location.X, location.Y, location.X, location.Y)));
        }

        public TableFrame CreateTableFrame(Layout layout, Envelope envelope, MapFrame mapFrame, FeatureLayer layer)
        {
            return layout.AddElement(new TableFrame(envelope));
        }

        /// <summary>
        /// This stub ignores path, so the picture graphic holds no image. It also ignores the map
        /// frame and layer in CreateTableFrame.
        /// </summary>
        public GraphicElement CreatePictureGraphicElement(Layout layout, Envelope envelope, string path)
        {
            return layout.AddElement(new GraphicElement(envelope, new CIMPictureGraphic()));
        }

        public GraphicElement CreatePointTextGraphicElement(Layout layout, Coordinate2D location, string text)
        {
            return layout.AddElement(new GraphicElement(new Envelope(location.X, location.Y, location.X, location.Y), new CIMTextGraphic { Text = text }));
        }
    }
}

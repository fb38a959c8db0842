// Stand-in for the ArcMap host's map (data frame) and document objects (ArcObjects coclasses Map, MxDocument,
// Application, Envelope), which no registry serves: what the host hands the connector, with only the members the
// connector calls, and the host's own steps (adding a layer, opening a document) that raise the host's events.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geometry
{
    public class EnvelopeClass : IEnvelope
    {
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public IEnvelope Envelope => this;
    }
}

namespace ESRI.ArcGIS.Carto
{
    /// <summary>A data frame: its layers in table-of-contents order, no bookmarks, no user scales.</summary>
    public class MapClass : IMap, IActiveView, IMapBookmarks, IActiveViewEvents_Event, IScreenDisplay,
        IDisplayTransformation, IDisplayTransformationScales, IEnumSpatialBookmark
    {
        private readonly List<ILayer> _Layers = new List<ILayer>();

        public string Name { get; set; }
        public double ReferenceScale { get; set; }
        public esriUnits MapUnits { get; set; } = esriUnits.esriMeters;
        public esriUnits DistanceUnits { get; set; } = esriUnits.esriMeters;
        public ISpatialReference SpatialReference { get; set; }
        public IEnvelope FullExtent { get; set; } = new EnvelopeClass();
        public IEnvelope Extent { get; set; } = new EnvelopeClass();

        /// <summary>
        /// The uid is ignored here, so every layer is returned, unlike ArcObjects, which returns
        /// only layers implementing the interface the UID names.
        /// </summary>
        public IEnumLayer this[UID uid, bool recursive] => new EnumLayer(recursive ? _Layers.SelectMany(Flatten) : _Layers);

        /// <summary>Adds a layer below the ones added before (table-of-contents order) and raises ItemAdded, as the host does.</summary>
        public void AddLayer(ILayer layer)
        {
            _Layers.Add(layer);
            ItemAdded?.Invoke(layer);
        }

        private static IEnumerable<ILayer> Flatten(ILayer layer)
        {
            var composite = layer as ICompositeLayer;
            var children = Enumerable.Range(0, composite?.Count ?? 0).SelectMany(i => Flatten(composite.get_Layer(i)));
            return new[] { layer }.Concat(children);
        }

        IScreenDisplay IActiveView.ScreenDisplay => this;
        IMap IActiveView.FocusMap { get => this; set { } }
        IDisplayTransformation IScreenDisplay.DisplayTransformation => this;
        int IDisplayTransformationScales.UserScaleCount => 0;
        double IDisplayTransformationScales.GetUserScale(int Index) => throw new ArgumentOutOfRangeException(nameof(Index));
        IEnumSpatialBookmark IMapBookmarks.Bookmarks => this;
        ISpatialBookmark IEnumSpatialBookmark.Next() => null;
        void IEnumSpatialBookmark.Reset() { }

        public event IActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;
        public event IActiveViewEvents_ItemAddedEventHandler ItemAdded;
        public event IActiveViewEvents_ItemDeletedEventHandler ItemDeleted;
        public event IActiveViewEvents_ItemReorderedEventHandler ItemReordered;
        public event IActiveViewEvents_ContentsChangedEventHandler ContentsChanged;

        private class EnumLayer : IEnumLayer
        {
            private readonly List<ILayer> _Layers;
            private int _Next;

            public EnumLayer(IEnumerable<ILayer> layers) => _Layers = layers.ToList();
            public ILayer Next() => _Next < _Layers.Count ? _Layers[_Next++] : null;
            public void Reset() => _Next = 0;
        }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    /// <summary>An ArcMap document (.mxd) with its data frames; the first is the focus map.</summary>
    public class MxDocumentClass : IMxDocument, IDocument, IDocumentEvents_Event, Carto.IMaps
    {
        private readonly List<Carto.IMap> _Maps = new List<Carto.IMap>();

        public MxDocumentClass(string title, params Carto.IMap[] maps)
        {
            Title = title;
            _Maps.AddRange(maps);
        }

        public string Title { get; set; }
        public UID ID { get; } = new UIDClass { Value = "{" + Guid.NewGuid() + "}" };
        public Carto.IPageLayout PageLayout { get; set; }
        /// <summary>
        /// A value that is set is ignored in this stub, and the active view is always the focus
        /// map. In ArcMap, setting ActiveView can switch the document to its page layout.
        /// </summary>
        public Carto.IActiveView ActiveView { get => FocusMap as Carto.IActiveView; set { } }
        public Carto.IActiveView ActivatedView => ActiveView;
        public Carto.IMaps Maps => this;
        public Carto.IMap FocusMap => _Maps.FirstOrDefault();

        /// <summary>
        /// Does nothing in this stub. In ArcMap this call refreshes the document's table of
        /// contents.
        /// </summary>
        public void UpdateContents()
        {
        }

        void IMxDocument.UnusedSlot6() { }
        void IMxDocument.UnusedSlot7() { }
        void IMxDocument.UnusedSlot8() { }
        void IMxDocument.UnusedSlot9() { }
        void IMxDocument.UnusedSlot10() { }
        void IMxDocument.UnusedSlot11() { }
        void IMxDocument.UnusedSlot12() { }
        void IMxDocument.UnusedSlot13() { }
        void IMxDocument.UnusedSlot14() { }
        void IMxDocument.UnusedSlot15() { }
        void IMxDocument.UnusedSlot16() { }
        void IMxDocument.UnusedSlot17() { }
        void IMxDocument.UnusedSlot18() { }

        int Carto.IMaps.Count => _Maps.Count;
        Carto.IMap Carto.IMaps.this[int Index] => _Maps[Index];

        /// <summary>The host has opened this document: raises OpenDocument.</summary>
        public void RaiseOpenDocument() => OpenDocument?.Invoke();

        public event IDocumentEvents_NewDocumentEventHandler NewDocument;
        public event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
        public event IDocumentEvents_CloseDocumentEventHandler CloseDocument;
        public event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
    }

    /// <summary>The ArcMap application holding one document.</summary>
    public class MxApplicationClass : IApplication, IMxApplication
    {
        public MxApplicationClass(IDocument document) => Document = document;

        public IDocument Document { get; }
        /// <summary>
        /// Always 0 in this stub. ArcMap gives the handle of its main window.
        /// </summary>
        public int hWnd => 0;
    }
}

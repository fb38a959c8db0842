// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Carto), which no registry serves.
// Only the members this project calls; the interfaces part 014 declares itself are not repeated here.
using System.Runtime.CompilerServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    /// <summary>
    /// Every property here is read-only, while ArcObjects IMap also lets Name, ReferenceScale, both
    /// unit kinds and SpatialReference be set.
    /// </summary>
    public interface IMap
    {
        string Name { get; }
        double ReferenceScale { get; }
        esriUnits MapUnits { get; }
        esriUnits DistanceUnits { get; }
        ISpatialReference SpatialReference { get; }

        /// <summary>Layers of the map: a null id takes every kind; recursive also walks into groups.</summary>
        [IndexerName("Layers")]
        IEnumLayer this[UID uid, bool recursive] { get; }
    }

    public interface IMaps
    {
        int Count { get; }
        IMap this[int Index] { get; }
    }

    public delegate void IActiveViewEvents_FocusMapChangedEventHandler();
    public delegate void IActiveViewEvents_ItemAddedEventHandler(object Item);
    public delegate void IActiveViewEvents_ItemDeletedEventHandler(object Item);
    public delegate void IActiveViewEvents_ItemReorderedEventHandler(object Item, int toIndex);
    public delegate void IActiveViewEvents_ContentsChangedEventHandler();

    public interface IActiveViewEvents_Event
    {
        event IActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;
        event IActiveViewEvents_ItemAddedEventHandler ItemAdded;
        event IActiveViewEvents_ItemDeletedEventHandler ItemDeleted;
        event IActiveViewEvents_ItemReorderedEventHandler ItemReordered;
        event IActiveViewEvents_ContentsChangedEventHandler ContentsChanged;
    }

    public interface IPageLayout
    {
    }

    public interface IFrameElement
    {
    }

    public interface IMapFrame : IFrameElement
    {
        IEnvelope MapBounds { get; }
    }

    public interface IMapBookmarks
    {
        IEnumSpatialBookmark Bookmarks { get; }
    }

    public interface ISpatialBookmark
    {
    }

    public interface ILayer
    {
        string Name { get; set; }
        bool Visible { get; }
        bool Valid { get; }
    }

    public interface ICompositeLayer2
    {
    }

    public interface ILegendGroup
    {
        /// <summary>
        /// Read-only here, though ArcObjects lets a legend group's visibility be set.
        /// </summary>
        bool Visible { get; }
    }

    public interface ILegendInfo
    {
        int LegendGroupCount { get; }
        ILegendGroup get_LegendGroup(int Index);
    }

    public interface IStandaloneTable
    {
        string Name { get; }
        bool Valid { get; }
        ITable Table { get; }
    }

    public interface IStandaloneTableCollection
    {
        int StandaloneTableCount { get; }

        [IndexerName("StandaloneTable")]
        IStandaloneTable this[int Index] { get; }
    }

    public interface IOrderedLayerFields
    {
        IFieldInfoSet FieldInfos { get; }
    }

    public interface ILayerFields
    {
        int FieldCount { get; }
        IField get_Field(int Index);
        IFieldInfo get_FieldInfo(int Index);
    }

    public interface ITableFields
    {
        int FieldCount { get; }
        IField get_Field(int Index);
        IFieldInfo get_FieldInfo(int Index);
    }

    public interface ILayerExtensions
    {
        int ExtensionCount { get; }
        object get_Extension(int Index);
        void AddExtension(object ext);
    }

    public interface ITableExtensions
    {
        int ExtensionCount { get; }
        object get_Extension(int Index);
        void AddExtension(object ext);
    }

    public interface IServerLayerExtension
    {
        IPropertySet ServerProperties { get; set; }
    }
}

// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Core.CIM): the definitions (CIM) of maps, layers, tables, pages,
// graphics, symbols, colours and data connections, with the members the add-ins read and write.
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.CIM
{
    public enum MapType
    {
        Map,
        Scene,
        Basemap,
        NetworkDiagram,
        ContainmentMap
    }

    public class CIMScaleLevel
    {
        public double ScaleValue { get; set; }
    }

    public class CIMMap
    {
        public MapType MapType { get; set; }
        public bool UseServiceLayerIDs { get; set; }
        public CIMScaleLevel[] ScaleLevels { get; set; }

        internal CIMMap Clone() => (CIMMap)MemberwiseClone();
    }

    public class CIMBookmark
    {
        public Envelope Location { get; set; }
    }

    public class CIMBaseLayer
    {
        public bool Visibility { get; set; } = true;
        public int ServiceLayerID { get; set; }

        internal CIMBaseLayer Clone() => (CIMBaseLayer)MemberwiseClone();
    }

    public class CIMFeatureTable
    {
        public CIMDataConnection DataConnection { get; set; }
    }

    public class CIMBasicFeatureLayer : CIMBaseLayer
    {
        public CIMFeatureTable FeatureTable { get; set; }
        public CIMColor SelectionColor { get; set; }
        public CIMSymbolReference SelectionSymbol { get; set; }
    }

    public class CIMFeatureLayer : CIMBasicFeatureLayer
    {
    }

    public class CIMStandaloneTable
    {
        public int ServiceTableID { get; set; }

        internal CIMStandaloneTable Clone() => (CIMStandaloneTable)MemberwiseClone();
    }

    public class CIMPage
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public LinearUnit Units { get; set; }
    }

    public class CIMColor
    {
        /// <summary>Colour components, e.g. R, G, B, alpha.</summary>
        public double[] Values { get; set; }
    }

    public class CIMRGBColor : CIMColor
    {
    }

    public class CIMSymbolReference
    {
        public CIMSymbol Symbol { get; set; }
    }

    public abstract class CIMSymbol
    {
    }

    public class CIMPointSymbol : CIMSymbol
    {
        public double Angle { get; set; }
        public double Size { get; set; }
    }

    public class CIMLineSymbol : CIMSymbol
    {
        public double Width { get; set; }
        public CIMColor Color { get; set; }
    }

    public class CIMPolygonSymbol : CIMSymbol
    {
        public CIMColor OutlineColor { get; set; }
        public double OutlineWidth { get; set; }
    }

    public abstract class CIMGraphic
    {
    }

    public class CIMGraphicFrame
    {
        public CIMSymbolReference BorderSymbol { get; set; }
    }

    public class CIMPictureGraphic : CIMGraphic
    {
        public CIMGraphicFrame Frame { get; set; } = new CIMGraphicFrame();
    }

    public class CIMTextGraphic : CIMGraphic
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// Only three factories are defined in this stub; the SDK's WorkspaceFactory has many more
    /// members, so data held in other kinds of workspace cannot be described here.
    /// </summary>
    public enum WorkspaceFactory
    {
        FileGDB,
        SDE,
        Shapefile
    }

    public abstract class CIMDataConnection
    {
    }

    public class CIMStandardDataConnection : CIMDataConnection
    {
        public string Dataset { get; set; }
        public string WorkspaceConnectionString { get; set; }
        public WorkspaceFactory WorkspaceFactory { get; set; }
    }

    public class CIMFeatureDatasetDataConnection : CIMDataConnection
    {
        public string Dataset { get; set; }
        public string WorkspaceConnectionString { get; set; }
        public WorkspaceFactory WorkspaceFactory { get; set; }
    }

    public class CIMSqlQueryDataConnection : CIMDataConnection
    {
        public string Dataset { get; set; }
        public string WorkspaceConnectionString { get; set; }
        public WorkspaceFactory WorkspaceFactory { get; set; }
    }

    /// <summary>
    /// This class is empty in this stub, while the SDK's service connection carries the service URL
    /// and the name and type of the service object.
    /// </summary>
    public class CIMAGSServiceConnection : CIMDataConnection
    {
    }

    public class CIMRelQueryTableDataConnection : CIMDataConnection
    {
    }

    public class CIMRouteEventDataConnection : CIMDataConnection
    {
    }
}

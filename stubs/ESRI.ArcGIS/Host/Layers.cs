// Stand-in for the ArcMap host's layer objects (ArcObjects coclasses FeatureLayer, GroupLayer, ServerLayerExtension),
// which no registry serves: what the host hands the connector, with only the members the connector calls.
using System.Collections.Generic;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.Carto
{
    /// <summary>A layer's server extension: its ServerProperties hold "ServiceLayerID" / "ServiceTableID".</summary>
    public class ServerLayerExtensionClass : IServerLayerExtension
    {
        public IPropertySet ServerProperties { get; set; } = new PropertySetClass();
    }

    /// <summary>What every layer of the host has: name, visibility, validity and the layer extensions. Each layer starts
    /// with its server extension: the connector would otherwise create one through COM (by CLSID), which only works
    /// with ArcMap on Windows (Mono aborts on it).</summary>
    public abstract class LayerClass : ILayer, ILayerExtensions
    {
        private readonly List<object> _Extensions = new List<object> { new ServerLayerExtensionClass() };

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool Valid { get; set; } = true;

        public int ExtensionCount => _Extensions.Count;
        public object get_Extension(int Index) => _Extensions[Index];
        public void AddExtension(object ext) => _Extensions.Add(ext);
    }

    /// <summary>A feature layer; without a feature class its data source and fields stay unknown.</summary>
    public class FeatureLayerClass : LayerClass, IFeatureLayer, IFeatureSelection, IDataset
    {
        public IFeatureClass FeatureClass { get; set; }
        public IColor SelectionColor { get; set; }
        public ISymbol SelectionSymbol { get; set; }

        string IDataset.Name => Name;
        IName IDataset.FullName => null;
        IWorkspace IDataset.Workspace => null;
    }

    /// <summary>A group layer holding child layers in table-of-contents order.</summary>
    public class GroupLayerClass : LayerClass, IGroupLayer, ICompositeLayer
    {
        private readonly List<ILayer> _Layers = new List<ILayer>();

        public bool Expanded { get; set; } = true;
        public int Count => _Layers.Count;
        public ILayer get_Layer(int Index) => _Layers[Index];

        public void Add(ILayer layer) => _Layers.Add(layer);
    }
}
